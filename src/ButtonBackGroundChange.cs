/*
 * On press, plays the heal sound and initialises the background change screen, without setting the
 * executed flag.
 */
using UnityEngine;

public class ButtonBackGroundChange : ButtonBase {
	
	protected override void exec() {
		
		UtilSound.playVolumeSE(SEConst.SE_HEAL); // 再生する効果音
		
		LoadDataBase < BackGroundChangeData > .Instance.initBackGroundChange();
	}
}
