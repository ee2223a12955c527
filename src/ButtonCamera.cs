/*
 * On press, plays the heal sound and starts the camera screen through its data singleton.
 */
using UnityEngine;

public class ButtonCamera : ButtonBase {
	
	protected override void exec() {
		
		UtilSound.playVolumeSE(SEConst.SE_HEAL); // 再生する効果音
		
		LoadDataBase<CameraData>.Instance.cameraInit();
	}
}
