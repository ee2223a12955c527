/*
 * On press, plays the heal sound, marks the button executed and initialises the album.
 */
using UnityEngine;

public class ButtonAlbum : ButtonBase {
	
	protected override void exec() {
		
		UtilSound.playVolumeSE(SEConst.SE_HEAL); // 再生する効果音
		
		_execFlg = true;
		
		// アルバムを初期化
		LoadDataBase<AlbumData>.Instance.initAlbum();
	}
}
