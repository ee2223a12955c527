/*
 * After the short button sound, opens the cat list for colour 0 and rank 4 without the SR-only
 * flag.
 */
using UnityEngine;

public class ButtonCameraGachaList_Rare : ButtonBase {
	public GameObject listPrefab;

	// 処理実行
	protected override void exec(){
		UtilSound.playVolumeSE (SEConst.SE_BUTTON_SHORT);
		cameraGachaListController.Instantiate( listPrefab, 0, 4 );
	}
}
