/*
 * Base component for scene controllers that keeps cross-scene state in static fields and drives
 * in-app purchases. Each Awake adds a DBAccessor and a PurchaseRecovery to its object, and the
 * first Awake also does one-time global setup, such as the asset loader, the additive "load"
 * scene, UUID registration and purchase initialisation. Every Awake then tries to register shop
 * products. A purchase runs as a chain: ItemPurchase fetches a server payload, PurchaseProduct
 * waits on the store, and then either crystalItemPurchaseClickedCommu or a cancel or timeout
 * branch runs, each ending in EndPurchase, which clears the per-instance purchase fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class SceneBase : MonoBehaviour
{
	// ポップアップ設定
    public GameObject confirmPopupPrefab;
	
	/// <summary>
	/// Static, so it survives scene loads: the first SceneBase to wake sets it, and every later one
	/// skips the one-time setup block.
	/// </summary>
	private static bool init = false;
	
	// リスタートフラグ
	static private bool restartFlg = false;
	
	// ゲーム開始
	static public AsyncOperation scene_ao = null;

	// load
	static public GameObject load;
	
	// シーン移動判定
	static public bool moving = false;
	
	
	
	
	
	/// <summary>
	///  アセットバンドルの管理。シーン遷移してもなくならないようにする。
	/// </summary>
	static public DBAccessor dbAccessor;
	/// <summary>
	/// Lives on its own GameObject that is marked DontDestroyOnLoad in the first Awake, so it stays
	/// valid after scene changes; TaskAsset reaches it through this field.
	/// </summary>
	static public LoadAssetBundle loadAssetbundle;
	

	static public Camera NGUICamera;
	static public GameObject NGUIPanel;
	
	
	
	/// UUID
	public static string UUID;
	
	/// ユーザーID
	public static int userID;

	private AsyncOperation async;
	
	public PurchaseBase GetPurchase()
	{
		return purchase;
	}
	
	/// 課金クラス
	private static PurchaseBase purchase;
	/// ショップ登録対象リスト
	List<string> paymentList;
	/// インターバル中はリクエスト送らないように制御
	static bool isStartRequestProductData;
	
	/// アイテム購入時の処理を実行中チェック
	bool isExecutePurchase;

	/// クリスタ購入処理のタイムアウト計測開始時間
	float _purchaseTimeOutStartTime;
	/// 購入するアイテム
	ShopDB.DATA_SHOP _dsc;
	/// ローカルペイロード
	string localPayload;
	/// 購入処理
	BuyCallBack _func;
	/// 購入キャンセル
	VoidCallback _cancelFunc;

	/// <summary>
	/// 商品情報要求開始フラグのGetter
	/// </summary>
	/// <returns>要求を開始していたらtrueを返す</returns>
	public bool IsStartRequestProductData()
	{
		return isStartRequestProductData;
	}
	
	
	
	
	
	
	
	/// <summary>
	///  ポップアップを表示する。同じレイヤーのレターボックスは反応しなくなる。
	/// </summary>
	public void displayPopup(string message, string title = null, VoidCallback yesCallback = null, VoidCallback noCallback = null, DialogPopup.Type type = DialogPopup.Type.YES_NO)
	{
		DialogPopup.popup(confirmPopupPrefab, message, title, yesCallback, noCallback, type);
	}
	
	
	
	
	
	// 共通の初期化処理とか
	virtual protected void Awake()
	{
		// Each scene object adds its own DBAccessor and overwrites this static field, so requests
		// made through dbAccessor use the accessor of the most recently awoken scene.
		dbAccessor = gameObject.AddComponent<DBAccessor>();
		gameObject.AddComponent<PurchaseRecovery>();
		
		if(!init)
		{
			Application.targetFrameRate = 60;
			var asset = new GameObject("loadAssetbundle");
			loadAssetbundle = asset.AddComponent<LoadAssetBundle>();
			loadAssetbundle.setDialogPrefab(confirmPopupPrefab);
			DontDestroyOnLoad(asset);
		
			init = true;
			
			// Loaded additively, on top of the current scene rather than replacing it, and only on
			// the first start.
			Application.LoadLevelAdditive("load");
			
			// Must come after the DBAccessor is added above, because a new UUID is registered
			// through dbAccessor.
			createUUID();
			
			// 課金処理作成
			purchase = new AndroidPurchase();
			purchase.Initialize();
			
			// 課金ショップ作成開始フラグを初期化で落としておく
			isStartRequestProductData = false;
		}
		
		// restart() sets this flag before changing scene, so the next scene's Awake runs
		// createUUID again.
		if(restartFlg)
		{
			restartFlg = false;
			createUUID();
		}
		
		// Runs on every Awake, but registShop sends the product request only once, because its
		// static flag stays set afterwards.
		registShop();
	}
	
	/// <summary>
	/// ショップ登録処理
	/// </summary>
	public void registShop()
	{
		// Managerが作成されていたらショッピングのアイテム登録
		// Androidの場合は一回読み込んだらもう次はない
		if(LoadDataBase<ShopData>.Instance.dbDataShop != null && !isStartRequestProductData)
		{
			// Only rows with payment_type 1 become store product IDs. For example, shop rows with
			// types 1, 0, 1 give a two-element list.
			paymentList = new List<string>();
			foreach(var sm in LoadDataBase<ShopData>.Instance.dbDataShop)
			{
				var dsc = new ShopDB.DATA_SHOP(sm);
				if(dsc.payment_type == 1)
				{
					paymentList.Add(PurchaseBase.getShopIDName(dsc.item_id));
				}
			}
			
	        Debug.Log("createProductList");
			purchase.RequestProductData(paymentList.ToArray());
			// Set only after the request has been sent; the one-time setup block is the only place
			// that clears it.
			isStartRequestProductData = true;
			Debug.Log ("isStartRequestProductData:true");
		}
	}
	
	
    /// <summary>
    /// チュートリアルで使用しているPlayerPrefsを削除する
    /// </summary>
    public static void clearTutorialPlayerPrefs() 
    {
        // The loop casts each index back to TutorialState, so it covers the keys only when the
        // enum values run from 0 to the value count minus 1.
        var size = Enum.GetValues(typeof(TutorialState)).Length;
        for (int i = 0; i < size; i++) 
        {
            PlayerPrefs.DeleteKey(Tutorial.getPlayerPrefsString((TutorialState)i));
        }
    }
    /// <summary>
    /// チュートリアルのPlayerPrefsをFinishにする
    /// </summary>
    public static void finishTutorialPlayerPrefs() 
    {
        var size = Enum.GetValues(typeof(TutorialState)).Length;
        for (int i = 0; i < size; i++) 
        {
            PlayerPrefs.SetInt(Tutorial.getPlayerPrefsString((TutorialState)i), 1);
        }
    }
	
	
	
	
	/// <summary>
	/// A new UUID uses the "N" format (32 hex digits, no hyphens). The "guid" pref is written only
	/// in loadFinish after a 200 result, so a failed registration makes a new UUID and tries again
	/// on the next call.
	/// </summary>
	private void createUUID()
	{
		// UUIDは一回だけ作る
		if(PlayerPrefs.GetString("guid") == System.String.Empty)
		{
			Guid g = System.Guid.NewGuid();
			
			// UUID
			UUID = g.ToString("N");
			
			var post = new Hashtable()
			{
				{"uniqueID", UUID},
				{"os_type", Util.getOS()}
			};
			dbAccessor.loadStart ("regist", "Index", post, loadFinish, true, false);
		}
		else
		{
			UUID = PlayerPrefs.GetString("guid");
			print ("UUID loaded");
		}
	}
	
	public delegate void BuyCallBack(string json_data = "", string signature = "");
	
	
	
	public void loadFinish(DBResult res)
	{
		if(res.getValue<int>("result_code", 0) == 200)
		{
			Debug.Log ("createData");
			
			// userID is assigned only here, so when the UUID comes from prefs this class does not
			// set it.
			userID = res.getNestResult("result").getValue<int>("user_id", 0);
			PlayerPrefs.SetString("guid", UUID);
			PlayerPrefs.Save();
		}
		else
		{
	        DialogPopup.popup(confirmPopupPrefab, "ユーザ登録にしっぱいしたにゃ！", "エラー", null, null, DialogPopup.Type.OK);
		}
	}
	
	public void createFinish(DBResult res)
	{
		print (res);
	}
	
	
	// 次のシーンに移動
	static public void moveScene(string sceneName)
	{
		Debug.LogWarning (("move next scene : " + sceneName));
		
		// While moving is true, later calls return at once.
		if(moving)
		{
			return;
		}
		moving = true;
		
		// The loading screen is shown only when the target scene differs from the current one;
		// reloading the same scene skips it.
		if(Application.loadedLevelName != sceneName)
		{
			NowLoading.setVisible(true);
			scene_ao = Application.LoadLevelAsync(sceneName);
			scene_ao.priority = 0;
		}
		else
		{
			// 自身へのシーン遷移の場合初期化フラグが立たない
			// シーンには直接影響しない作りにしているのでこの対応
			scene_ao = Application.LoadLevelAsync(sceneName);
			scene_ao.priority = 0;
		}
	}
	
	static public void restart()
	{
		restartFlg = true;
		moveScene("mediaPlayer");
	}

	// 破棄されたら
	virtual protected void OnDestroy()
	{
		NowLoading.clearNGUIChild();
	}

	// アプリケーションの終了
	virtual protected void OnApplicationQuit()
	{
		purchase.Release();
	}

	/// <summary>
	/// Resuming restarts the purchase timeout clock, so time spent paused (for example in the
	/// store's own screen) does not count toward the 10-second limit in PurchaseProduct.
	/// </summary>
	virtual protected void OnApplicationPause(bool isPause)
	{
		// 起動しているかFalse / 終了したらTrue
		if (isPause == false) // 起動
		{
			_purchaseTimeOutStartTime = Time.realtimeSinceStartup;
		}
	}
	
	/// <summary>
	/// アイテム購入対象処理
	/// </summary>
	/// <param name="dsc">購入アイテム情報</param>
	/// <param name="func">購入成功時の処理</param>
	/// <param name="cancelFunc">購入キャンセル時の処理</param>
	public IEnumerator ItemPurchase(ShopDB.DATA_SHOP dsc, BuyCallBack func = null, VoidCallback cancelFunc = null)
	{
		// If a purchase is already running, the call does nothing except yield once.
		if(!isExecutePurchase)
		{
			Debug.Log("ItemPurchase");
			_dsc = dsc;
			_func = func;
			_cancelFunc = cancelFunc;
			
			NowLoading.setVisible(true);
			
			// 決済処理を開始する
			StartPurchase();
			
			// ペイロードを取得
			int resultCode = 0;
			localPayload = string.Empty;
			
			// loadStart completes asynchronously, so the lambda writes into these locals and they
			// are read only after the nowLoading wait below.
			getPayload((int resultCode_, string payload_) =>
			{
				resultCode = resultCode_;
				localPayload = payload_;
			});
			
			while (dbAccessor.nowLoading)
			{
				yield return 0;
			}
			
			// Any code other than 200, including the default 0 when the field is missing, ends the
			// purchase with an error popup.
			if (resultCode == 200)
			{
				// ペイロード取得に成功したら決済を開始する
				StartCoroutine(PurchaseProduct(purchase, localPayload));
			}
			else
			{
				DialogPopup.popup(confirmPopupPrefab, "決済を始められなかったにゃ！", null, null, null, DialogPopup.Type.OK);

				// コールバックを実行するタイミングは関連処理終了後で全体にエラーメッセージを伝える処理の後にする
				if (_cancelFunc != null)
				{
					// The cancel callback runs after the popup is requested, so the error message
					// is out before callers react.
					_cancelFunc();
				}
				
				// 決済処理を終了する
				EndPurchase();
			}
		}
		
		yield return 0;
	}
	
	/// <summary>
	/// ペイロードを取得する処理
	/// </summary>
	/// <param name="completeCallback">結果コードとペイロードを受け取るコールバック</param>
	public void getPayload(Action<int, string> completeCallback)
	{
		var post = new Hashtable()
		{
			{"uniqueID", UUID}
		};

		dbAccessor.loadStart("getPayloadID", "Shop", post, delegate(DBResult result)
		{
			var resultCode = result.getValue<int>("result_code", 0);
			// The payload is also stored in the localPayload field; a missing payload_id gives an
			// empty string.
			localPayload = result.getNestResult("result").getValue<string>("payload_id", string.Empty);

			if (completeCallback != null)
			{
				completeCallback(resultCode, localPayload);
			}
		}, true, false);
	}

	/// <summary>
	/// 決済処理
	/// </summary>
	private IEnumerator PurchaseProduct(PurchaseBase purchase, string payload)
	{
		string productID = PurchaseBase.getShopIDName(_dsc.item_id);
		
		_purchaseTimeOutStartTime = Time.realtimeSinceStartup;
		purchase.PurchaseProduct( productID, payload );
	    while (purchase.PurchaseState == PurchaseBase.State.Busy)
		{
			float _purchaseTimeOutTime = Time.realtimeSinceStartup - _purchaseTimeOutStartTime;
			// Example: a start of 100.0 s and a current time of 110.2 s give 10.2, which is at
			// least 10, so the purchase times out while the store is still Busy.
			if (_purchaseTimeOutTime >= 10f && purchase.PurchaseState != PurchaseBase.State.Success)
			{
		        DialogPopup.popup(confirmPopupPrefab, "決済タイムアウトにゃ！", null, null, null, DialogPopup.Type.OK);
				
				// コールバックを実行するタイミングは関連処理終了後で全体にエラーメッセージを伝える処理の後にする
				if (_cancelFunc != null)
				{
					_cancelFunc();
				}

				// 決済処理を終了する
				EndPurchase();
				
				// After a timeout, this coroutine stays here, yielding every frame, so the result
				// switch below is never run for that purchase.
				while(true)
				{
					yield return 0;
				}
			}
			
			yield return 0;
		}
		
		// Reached only once PurchaseState is no longer Busy.
		switch (purchase.PurchaseState)
		{
			case PurchaseBase.State.Success:	// 決済成功
				// アプリパーティートラック送信
				AppPartyTrack.SendPayment(productID, 1, "JPY", _dsc.item_price);
				
				// On success, the receipt is handled and the product consumed in a separate
				// coroutine, which also calls EndPurchase.
				StartCoroutine(crystalItemPurchaseClickedCommu(purchase));
			    break;
				
			case PurchaseBase.State.Cancel:	// 決済キャンセル
				// ペイロードを削除する
				Hashtable post = new Hashtable();
				post.Add ("uniqueID", UUID);
				post.Add ("payloadID", payload);
				// The unused payload is deleted on the server, and the wait ensures the deletion
				// has finished before the popup is shown.
				dbAccessor.loadStart ("deletePayloadID", "Shop", post, deleteFinish, true, false);
				while (dbAccessor.nowLoading) yield return 0 ;
				
		        DialogPopup.popup(confirmPopupPrefab, "キャンセルしたにゃ！", null, null, null, DialogPopup.Type.OK);
				
				// The cancel callback waits until the user has closed the popup.
				while(!DialogPopup.isClose)
				{
					yield return 0;
				}
				
				// コールバックを実行するタイミングは関連処理終了後で全体にエラーメッセージを伝える処理の後にする
				if (_cancelFunc != null)
				{
					_cancelFunc();
				}

				// 決済処理を終了する
				EndPurchase();
				
				NowLoading.setVisible(false);
				break;
				
			case PurchaseBase.State.Error:	// 決済エラー
				// ペイロードを削除する
				post = new Hashtable();
				post.Add ("uniqueID", UUID);
				post.Add ("payloadID", payload);
				dbAccessor.loadStart ("deletePayloadID", "Shop", post, deleteFinish, true, false);
				while (dbAccessor.nowLoading) yield return 0;
				
		        DialogPopup.popup(confirmPopupPrefab, "決済を取り消したにゃ！", null, null, null, DialogPopup.Type.OK);
				
				while(!DialogPopup.isClose)
				{
					yield return 0;
				}

				// コールバックを実行するタイミングは関連処理終了後で全体にエラーメッセージを伝える処理の後にする
				if (_cancelFunc != null)
				{
					_cancelFunc();
				}

				// 決済処理を終了する
				EndPurchase();

				NowLoading.setVisible(false);
				break;
		}
	}
	
	void deleteFinish(DBResult res)
	{

	}
	
	/// <summary>
	/// ネイティブ側に対して課金処理
	/// </summary>
	private IEnumerator crystalItemPurchaseClickedCommu(PurchaseBase purchase)
	{
		if (_func != null)
		{
			// The caller's callback gets the receipt and transaction ID; the wait then lets any
			// dbAccessor request it started finish before the product is consumed.
			_func(purchase.Receipt, purchase.TransactionID);
	
			while (dbAccessor.nowLoading) yield return 0; 
		}
		// Consumption happens after the success callback, whether or not a callback was given.
		purchase.ConsumeProduct( PurchaseBase.getShopIDName(_dsc.item_id));
		while (purchase.ConsumeState == PurchaseBase.State.Busy)
		{
			yield return 0;
		}

		NowLoading.setVisible(false);
		EndPurchase();
		yield return 0;
	}
	
	private void StartPurchase()
	{
		Debug.Log("StartPurchase");
		
		isExecutePurchase = true;
	}
	
	private void EndPurchase()
	{
		// The purchase fields are cleared only if a purchase was marked as started, and the flag
		// always ends up false.
		if (isExecutePurchase == true)
		{
			_dsc = null;
			_func = null;
			_cancelFunc = null;
		}

		isExecutePurchase = false;
	}
}
