/*
 * On press, plays the cancel sound, sets home mode to Default and then reinitialises home, so the
 * init sees that mode.
 */
using UnityEngine;

public class ButtonHome : ButtonBase {
	
	protected override void exec() {
		_execFlg = true;
		
		UtilSound.playVolumeSE(SEConst.SE_BUTTON_CANCEL); // 再生する効果音
		
		LoadDataBase < HomeData > .Instance.HomeMode = HomeData.Mode.Default;
		// ホームを初期化
		LoadDataBase < HomeData > .Instance.homeInit();
	}
}
