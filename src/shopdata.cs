/*
 * Shop session data. shopInit records the mode and first tab and requests the start data. gotoShop
 * stores the user, item and shop lists, then either moves to the shop scene or runs the given
 * callback. BuyItem and ExchangeItem send a payment id to the server and refresh the user and shop
 * data from the reply. The init and buy callbacks are each held in a single field, so a new call
 * replaces the pending one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopData : LoadDataBase<ShopData> {

	public string ShopNaviName = string.Empty;
	public string ShopNaviText = string.Empty;

	public string ExchangeNaviName = string.Empty;
	public string ExchangeNaviText = string.Empty;

	public ShopMain.Mode shopSceneMode;

	public string FirstSelectTabName {
		get;
		private set;
	}

	public int dbUserRoomMax;
	public int dbUserCatMax;
	public List<object> dbUserItem;
	public List<object> dbDataShop;

	/*
	 *  予めこのメソッドでshopDataＤＢをチェックしきって、表示に必要な情報を一時格納しておく<BR/>
	 */
   	public void shopInit(ShopMain.Mode mode, VoidCallback cbFunc=null ,string firstSelectTabName="tab1")
	{
		shopSceneMode = mode;
		FirstSelectTabName = firstSelectTabName;

		// Search mode always opens on "tab0", whatever tab name was passed in.
		if ( mode == ShopMain.Mode.Search )
			FirstSelectTabName = "tab0";
		
		cbShopInit = cbFunc;
		NowLoading.setVisible(true);
		Hashtable dataHash = new Hashtable(){
			{ "uniqueID"	, SceneBase.UUID }
		};
		
		SceneBase.dbAccessor.loadStart("getSceneStartData", "Shop", dataHash, gotoShop, true, false);
	}
	public void gotoShop(DBResult res){
		DBResult result = res.getNestResult("result");
		
		LoadDataBase<UserData>.Instance.userData = result.getNestResult("UserData");
		// These casts throw if a key is missing or its value is not a list.
		dbUserItem = (List<object>)result["UserItem"];
		dbDataShop = (List<object>)result["DataShop"];
		
		// With no callback the shop scene opens; with one, control returns to the caller and the
		// scene stays as it is.
		if(cbShopInit == null){
			SceneBase.moveScene("shop");
		}else{
			cbShopInit();
		}
	}

	//アイテム購入処理ここから
	private VoidCallback cbBuyItem;
	private VoidCallback cbShopInit;

	/// <summary>
	/// The JSON data and signature are passed to the server unchanged, together with the payment
	/// id.
	/// </summary>
	public void BuyItem(ShopDB.DATA_SHOP data, string json_data, string signature, VoidCallback func=null){
		cbBuyItem = func;
		NowLoading.setVisible(true);
		Hashtable dataHash = new Hashtable(){
			{ "uniqueID"	, SceneBase.UUID },
			{ "paymentID" , data.payment_id},
			{ "jsonData"	, json_data },
			{ "signature" , signature }
		};
		
		SceneBase.dbAccessor.loadStart("BuyItemForAndroid", "Shop", dataHash, callbackBuyItem, false, false);
	}

	private void callbackBuyItem(DBResult res)
	{
		NowLoading.setVisible(false);
		DBResult result = res.getNestResult("result");
		
		LoadDataBase<UserData>.Instance.userData = result.getNestResult("UserData");
		// Only DataShop is refreshed here; dbUserItem keeps the list stored by gotoShop.
		dbDataShop = (List<object>)result["DataShop"];
		
		if(cbBuyItem != null){
			cbBuyItem();
		}
		
	}

	/// <summary>
	/// アイテムを交換する
	/// </summary>
	/// <param name="data">Data.</param>
	public void ExchangeItem (ShopDB.DATA_SHOP data, VoidCallback doneCallback = null)
	{
		NowLoading.setVisible(true);

		Hashtable dataHash = new Hashtable() 
		{
			{"uniqueID", SceneBase.UUID}, 
			{"paymentID", data.payment_id}
		};

		SceneBase.dbAccessor.loadStart ("ExchangeItem", "Shop", dataHash, (result) => 
		{
			// The shared data is refreshed before doneCallback runs, so the callback sees the
			// updated user and shop data.
			callbackExchangeItem(result);

			if (doneCallback != null)
				doneCallback();

		}, false, false);
	}

	private void callbackExchangeItem (DBResult res)
	{
		NowLoading.setVisible(false);
		DBResult result = res.getNestResult("result");
		LoadDataBase<UserData>.Instance.userData = result.getNestResult("UserData");
		dbDataShop = (List<object>)result["DataShop"];
	}

}
