/*
 * Holds one cat's sprite list and passes single frames to listeners through OnChangeSprite instead
 * of drawing them itself. Setting CatId to a new value loads the list through
 * Util.getBaseCatSprite and shows frame 0. Each anime* method then picks one fixed index and does
 * nothing until the list has loaded. The highest index used is 22, so the list must have at least
 * 23 entries.
 */
using UnityEngine;
using System;

public class CatHomeAnimation : MonoBehaviour
{	
	private Sprite[] spriteAnime;

	public event Action<Sprite> OnChangeSprite;

	/// <summary>
	/// Starts at -1, so the first assignment of any other ID triggers a load.
	/// </summary>
	private int catId = -1;

	public int CatId
	{
		get { return catId; }
		set {
			var oldCatId = catId;
			catId = value;
			// Assigning the same ID again skips the reload and keeps the cached list.
			if (catId != oldCatId) {
				Util.getBaseCatSprite (catId, (spriteList) => {
					// 画像キャッシュ
					spriteAnime = spriteList;
					setSprite(spriteAnime[0]);
				});
			}
		}
	}

	//通常
	void animeHome() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[0]);
		}
	}

	//耳を垂れる
	void animeHomeEarDown() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[1]);
		}
	}
	
	//目を半分ひらく
	void animeHomeEyeHalf() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[2]);
		}
	}
	
	//目を閉じる
	void animeHomeEyeClose() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[3]);
		}
	}
	
	//寝る
	void animeHomeSleep() {
		if (spriteAnime != null) {
			// Sleep uses frame 16, which comes after the goro3 frames 12 to 15.
			setSprite(spriteAnime[16]);
		}
	}
	
	//攻撃
	void animeAttack() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[5]);
		}
	}
	
	//なでられた
	void animeNade() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[4]);
		}
	}
	
	//ごろごろ2_1
	void animeGoro2_1() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[8]);
		}
	}
	
	//ごろごろ2_2
	void animeGoro2_2() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[9]);
		}
	}
	
	//ごろごろ2_3
	void animeGoro2_3() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[10]);
		}
	}
	
	//ごろごろ2_4
	void animeGoro2_4() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[11]);
		}
	}
	
	//ごろごろ3_1
	void animeGoro3_1() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[12]);
		}
	}
	
	//ごろごろ3_2
	void animeGoro3_2() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[13]);
		}
	}
	
	//ごろごろ3_3
	void animeGoro3_3() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[14]);
		}
	}
	
	//ごろごろ3_4
	void animeGoro3_4() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[15]);
		}
	}
	
	//ほしがる
	void animeWant() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[7]);
		}
	}
	
	//食事
	void animeEat() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[6]);
		}
	}

	//キラキラ1
	void animeKiraKira_1() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[17]);
		}
	}
	
	//キラキラ2
	void animeKiraKira_2() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[18]);
		}
	}

	//スリスリ1
	void animeSuriSuri_1() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[19]);
		}
	}
	
	//スリスリ2
	void animeSuriSuri_2() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[20]);
		}
	}

	//ペシペシ1
	void animePesiPesi_1() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[21]);
		}
	}
	
	//ペシペシ2
	void animePesiPesi_2() {
		if (spriteAnime != null) {
			setSprite(spriteAnime[22]);
		}
	}
	
	void setSprite(Sprite sprite) {
		// With no subscriber, the frame is dropped.
		if (OnChangeSprite != null) {
			OnChangeSprite (sprite);
		}
	}
}
