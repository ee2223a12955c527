/*
 * On press, plays the heal sound, marks the button executed and opens the shop in Exchange mode at
 * tab1.
 */
using UnityEngine;

public class ButtonMenuExchange : ButtonBase {
	
	protected override void exec() {
		
		_execFlg = true;
		
		UtilSound.playVolumeSE(SEConst.SE_HEAL); // 再生する効果音
		
		// ショップを初期化
		LoadDataBase < ShopData > .Instance.shopInit(ShopMain.Mode.Exchange, null, "tab1");
	}
}
