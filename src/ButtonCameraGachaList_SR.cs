/*
 * Opens the same cat list as the rare button, colour 0 and rank 4, but with the SR-only flag set.
 */
using UnityEngine;

public class ButtonCameraGachaList_SR : ButtonBase {
	public GameObject listPrefab;
	
	// 処理実行
	protected override void exec(){
		UtilSound.playVolumeSE (SEConst.SE_BUTTON_SHORT);
		cameraGachaListController.Instantiate( listPrefab, 0, 4, true );
	}
}
