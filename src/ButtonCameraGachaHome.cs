/*
 * Button that plays the long button sound and starts HomeData's home initialisation.
 */
using UnityEngine;

public class ButtonCameraGachaHome : ButtonBase{
	
	// 処理実行
	protected override void exec(){
		_execFlg = true;
		UtilSound.playVolumeSE (SEConst.SE_BUTTON_LONG);
		LoadDataBase<HomeData>.Instance.homeInit ();
	}
}
