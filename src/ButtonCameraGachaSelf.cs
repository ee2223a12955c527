/*
 * Button that plays the long sound and starts CameraData's camera initialisation, leaving itself
 * marked busy.
 */
using UnityEngine;

public class ButtonCameraGachaSelf : ButtonBase {
	public GameObject dialogPrefab;
	// 処理実行
	protected override void exec(){
		_execFlg = true;
		UtilSound.playVolumeSE (SEConst.SE_BUTTON_LONG);

		LoadDataBase<CameraData>.Instance.cameraInit ();
	}
}
