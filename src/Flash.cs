using System;
using UnityEngine;

/// <summary>
/// Flash.
/// erasePicrote.prefabにアタッチしているスクリプト
/// </summary>
public class Flash : MonoBehaviour {

	//初めにフラッシュモーションチェンジ
	void Awake(){
		changeSpeed();
	}

    void Update() {
    }
	
	//アニメーション速度 ランダム
	public void changeSpeed(){
		animation["flash"].speed = UnityEngine.Random.Range(0.7f, 1.0f);
	}
}
