/*
 * Draw button paid with fish. If the player's goldBell is below the fish cost, it offers the shop.
 * Otherwise it confirms the cost, sends doRareGasya with cameraMultiMode 0, and hands the reply to
 * CameraGachaController.toBirth.
 */
using UnityEngine;
using System.Collections;

public class ButtonCameraGachaOne : ButtonBase {
	public GameObject popupWindow;
	public GameObject maskObj;

	public int GoldBell{
		get{ return LoadDataBase<UserData>.Instance.status.goldBell; }
	}
	
	// 処理実行
	protected override void exec(){
		// _execFlg stays true until the player declines a dialog or the shop returns through
		// closeShop. On the draw path it stays set while the scene moves on.
		_execFlg = true;
		UtilSound.playVolumeSE (SEConst.SE_BUTTON_LONG);
		
		int imaginNum = LoadDataBase<CameraGachaData>.Instance.oneNeedFishNum;
		
		if( GoldBell < imaginNum ){
			DialogPopup.popup( popupWindow, "おさかなが足りないにゃ！おみせで買うにゃ？"
			                  , null, ()=> {
				toShop();
			}, () => {
				_execFlg = false;
			}, DialogPopup.Type.IIE_HAI );
		}else{
			string str = "おさかな"+LoadDataBase<CameraGachaData>.Instance.oneNeedFishNum.ToString()+"個を使用してにゃんこするかにゃ？";
			DialogPopup.popup( popupWindow, str, "にゃんこカメラ"
			                  , ()=> {
				NowLoading.setVisible (true);
				NowLoading.fadeIn ();
				// doRareGasya
				Hashtable param = new Hashtable(){ { "uniqueID",SceneBase.UUID }, { "cameraMultiMode", 0 } };
				
				SceneBase.dbAccessor.loadStart ("doRareGasya", "CameraGacha", param, gotoResult, true, false);
			}, () => {
				_execFlg = false;
			}, DialogPopup.Type.IIE_HAI );
		}
	}


	// 撮影シーンへ進む
	public void gotoResult(DBResult res) {
		// Camera Sceneへ
		CameraGachaController.Instance.toBirth(res);
	}
	
	public void toShop(){
		maskObj.SetActive( true );
		CameraGachaController.Instance.toShop( closeShop );
	}
	
	public void closeShop(){
		maskObj.SetActive( false );
		_execFlg = false;
	}
}
