/*
 * Photo button: freezes the live camera image and blocks touches. It then plays a shutter sound,
 * shows a mask sprite for 0.3 s, shows the loading indicator and, 0.2 s later, asks CameraMain to
 * take the photo.
 */
using UnityEngine;
using System.Collections;

public class TakePhotoButton : ButtonBase {
	public CameraMain main;
	public GameObject confirmPopupPrefab;
	public GameObject maskSprite;

	// 処理実行
	protected override void exec() {
		_execFlg = true;
		main.cameraTexture.pause ();
		Util.setHitEnable (false);
		// エフェクト
		StartCoroutine(takePhotoEffect());
	}

	private IEnumerator takePhotoEffect() {
		UtilSound.playVolumeSE (SEConst.SE_CAM_SHUTTER);
		maskSprite.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		maskSprite.SetActive (false);
		NowLoading.setVisible (true);
		yield return new WaitForSeconds (0.2f);
		main.takePhoto ();

		_execFlg = false;
	}
}
