/*
 * Draw button paid with SR tickets instead of fish. A full cat box (owned count at or above the
 * maximum, for example 50 of 50) first offers the shop's Exchange tab. Having no tickets shows an
 * OK notice that frees the button. Otherwise a confirm dialog names the ticket cost and sends
 * doSRTicketGasya, whose reply goes to CameraGachaController.toBirth.
 */
using UnityEngine;
using System.Collections;

public class ButtonCameraGachaSR : ButtonBase {
	public GameObject dialogPrefab;
	
	// 処理実行
	protected override void exec(){
		_execFlg = true;
		UtilSound.playVolumeSE (SEConst.SE_BUTTON_LONG);
		
		if( LoadDataBase<CameraGachaData>.Instance.userCatNumMax <= LoadDataBase<CameraGachaData>.Instance.haveUserCatNum ){
			// ねこが一杯で撮影ができない
			DialogPopup.popup( dialogPrefab, "にゃんこがいっぱいにゃ！\n所持数を増やすにゃ？"
			                  ,  "確認"
			                  , () => {

					// Confirming opens the shop and leaves _execFlg set; only declining frees the
					// button.
					LoadDataBase<ShopData>.Instance.shopInit( ShopMain.Mode.Exchange, null, "tab1" );

			}, ()=> {	_execFlg = false; }, DialogPopup.Type.IIE_HAI );
			
		}else{
			// sr_num
			if( LoadDataBase<CameraGachaData>.Instance.haveSRTicketNum <= 0 ){
				DialogPopup.popup( dialogPrefab, "SRチケットをもってないにゃ！"
				                  ,  "確認"
				                  , ()=> {	_execFlg = false; }, null, DialogPopup.Type.OK );
				
				return;
			}
			
			string str = "SRチケットを"+LoadDataBase<CameraGachaData>.Instance.oneNeedSRTicketNum.ToString()+"枚使用して撮影するかにゃ？\n※おさかなは使用しません";
			DialogPopup.popup( dialogPrefab, str
			                  , "にゃんこカメラ"
			                  , ()=> {
				NowLoading.setVisible (true);
				NowLoading.fadeIn ();
				Hashtable param = new Hashtable(){ { "uniqueID",SceneBase.UUID } };
				
				SceneBase.dbAccessor.loadStart ("doSRTicketGasya", "CameraGacha", param, gotoResult, true, false);
			}, ()=> {	_execFlg = false; }, DialogPopup.Type.IIE_HAI );
		}
	}
	
	// 撮影シーンへ進む
	public void gotoResult(DBResult res) {
		// Camera Sceneへ
		CameraGachaController.Instance.toBirth(res);
	}
}
