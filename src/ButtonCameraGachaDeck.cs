/*
 * Button that marks itself busy and plays the short button sound.
 */
using UnityEngine;

public class ButtonCameraGachaDeck : ButtonBase{
	// 処理実行
	protected override void exec(){
		_execFlg = true;
		UtilSound.playVolumeSE (SEConst.SE_BUTTON_SHORT);
	}
}
