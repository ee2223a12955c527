/*
 * On press, plays the heal sound, marks the button executed and initialises the accessory list.
 */
using UnityEngine;

public class ButtonAccessoryList : ButtonBase {
	
	protected override void exec() {
		
		UtilSound.playVolumeSE(SEConst.SE_HEAL); // 再生する効果音
		
		_execFlg = true;
		
		// ショップを初期化
		LoadDataBase < AccessoryData > .Instance.initAccessoryList();
	}
}
