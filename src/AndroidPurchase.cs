/*
 * Runs Google Play purchases through the GoogleIAB plugin's events and reports progress by setting
 * the PurchaseBase states instead of returning values. Initialize must come first: it subscribes
 * the four handlers and then calls init. PurchaseProduct and ConsumeProduct set their state to
 * Busy, and the matching event later moves it to Success, Cancel or Error. Release unsubscribes
 * the same handlers and unbinds the service.
 */
using UnityEngine;

/// <summary>
/// Google Playの課金処理
/// </summary>
public class AndroidPurchase : PurchaseBase
{
	/// <summary>
	/// アプリの公開鍵
	/// </summary>
	private const string PUBLIC_KEY = "YOUR_PUBLIC_KEY";

	/// <summary>
	/// 決済中の商品ID
	/// </summary>
	private string _productId;

	/// <summary>
	/// 決済中のペイロード
	/// </summary>
	private string _payload;

	public override void Initialize()
	{
		GoogleIAB.purchaseSucceededEvent += purchaseSucceeded;
		GoogleIAB.purchaseFailedEvent += purchaseFailed;
		GoogleIAB.consumePurchaseSucceededEvent += consumeSucceeded;
		GoogleIAB.consumePurchaseFailedEvent += consumeFailed;

		GoogleIAB.init(PUBLIC_KEY);
	}

	public override void RequestProductData(string[] productIds)
	{
		GoogleIAB.queryInventory(productIds);
	}

	public override void PurchaseProduct(string productId, string payload)
	{
		// These are kept so purchaseSucceeded can compare them with what the store reports, and
		// receipt and transaction ID are cleared so a new purchase does not start with the
		// previous one's values.
		_productId = productId;
		_payload = payload;
		Receipt = string.Empty;
		TransactionID = string.Empty;
		PurchaseState = State.Busy;

		GoogleIAB.purchaseProduct(productId, payload);
	}

	public override void ConsumeProduct(string productId)
	{
		ConsumeState = State.Busy;

		GoogleIAB.consumeProduct(productId);
	}

	public override void Release()
	{
		GoogleIAB.purchaseSucceededEvent -= purchaseSucceeded;
		GoogleIAB.purchaseFailedEvent -= purchaseFailed;
		GoogleIAB.consumePurchaseSucceededEvent -= consumeSucceeded;
		GoogleIAB.consumePurchaseFailedEvent -= consumeFailed;

		GoogleIAB.unbindService();
	}

	private void purchaseSucceeded(GooglePurchase purchase)
	{
		// 決済した商品とペイロードが一致しなければ成功にしない
		if (purchase.productId != _productId || purchase.developerPayload != _payload)
		{
			Debug.LogError("purchase mismatch : " + purchase.productId);
			PurchaseState = State.Error;
			return;
		}

		Receipt = purchase.originalJson;
		TransactionID = purchase.signature;

		// サーバーへ送る前に中断しても送り直せるように残しておく
		PurchaseRecovery.Save(purchase.productId, Receipt, TransactionID);

		PurchaseState = State.Success;
	}

	private void purchaseFailed(string message, int response)
	{
		Debug.Log("purchaseFailed : " + message);

		// Only the user-cancel response code counts as Cancel; every other failure code becomes
		// Error.
		PurchaseState = response == GoogleIAB.RESULT_USER_CANCELED ? State.Cancel : State.Error;
	}

	private void consumeSucceeded(GooglePurchase purchase)
	{
		ConsumeState = State.Success;
	}

	private void consumeFailed(string message, int response)
	{
		Debug.Log("consumeFailed : " + message);

		ConsumeState = State.Error;
	}
}
