/*
 * Persists a paid purchase that the server has not yet recorded. In Start it replays that purchase
 * to ShopData.BuyItem, then clears the record and consumes the product. Save and Clear flush
 * PlayerPrefs at once so the record survives the app being closed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 決済は済んだがサーバーへの反映が終わっていない購入を、次のシーンの開始時に送り直す
/// </summary>
public class PurchaseRecovery : MonoBehaviour
{
	private const string KEY_PRODUCT = "purchaseRecoveryProduct";
	private const string KEY_RECEIPT = "purchaseRecoveryReceipt";
	private const string KEY_SIGNATURE = "purchaseRecoverySignature";

	/// <summary>
	/// 反映前の購入を残す
	/// </summary>
	public static void Save(string productId, string receipt, string signature)
	{
		PlayerPrefs.SetString(KEY_PRODUCT, productId);
		PlayerPrefs.SetString(KEY_RECEIPT, receipt);
		PlayerPrefs.SetString(KEY_SIGNATURE, signature);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// サーバーへ反映できたので消す
	/// </summary>
	public static void Clear()
	{
		PlayerPrefs.DeleteKey(KEY_PRODUCT);
		PlayerPrefs.DeleteKey(KEY_RECEIPT);
		PlayerPrefs.DeleteKey(KEY_SIGNATURE);
		PlayerPrefs.Save();
	}

	protected void Start()
	{
		// GetString returns an empty string when no purchase is pending.
		string productId = PlayerPrefs.GetString(KEY_PRODUCT);
		List<object> dataShop = LoadDataBase<ShopData>.Instance.dbDataShop;

		// 商品IDからショップの行を探すので、ショップ情報を読み込んだ後に送り直す
		if (productId == string.Empty || dataShop == null)
		{
			return;
		}

		foreach (object row in dataShop)
		{
			ShopDB.DATA_SHOP data = new ShopDB.DATA_SHOP(row);
			// Only payment type 1 rows qualify, and the product ID is "shop_item_" plus item_id,
			// so item 7 matches shop_item_7.
			if (data.payment_type == 1 && PurchaseBase.getShopIDName(data.item_id) == productId)
			{
				Debug.Log("purchase recovery : " + productId);
				PurchaseBase purchase = GetComponent<SceneBase>().GetPurchase();
				LoadDataBase<ShopData>.Instance.BuyItem(data, PlayerPrefs.GetString(KEY_RECEIPT), PlayerPrefs.GetString(KEY_SIGNATURE), () =>
				{
					// The record is cleared only inside the BuyItem callback, so if that callback
					// never runs the record stays for the next scene start.
					Clear();
					purchase.ConsumeProduct(productId);
				});
				return;
			}
		}
	}
}
