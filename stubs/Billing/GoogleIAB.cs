// Stand-in for a Google Play in-app billing plug-in: reports each call; a purchase always ends cancelled (unpaid) unless a test has set GoogleIAB.testPaid, then it succeeds with a purchase JSON signed (SHA1withRSA, as Google Play) with the test's GoogleIAB.testKey.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

// One completed purchase: originalJson is Google's INAPP_PURCHASE_DATA, signature its signature.
public class GooglePurchase {
	public string productId, developerPayload, originalJson, signature;
}

public static class GoogleIAB {
	// Google Play's response code for a purchase the user cancelled.
	public const int RESULT_USER_CANCELED = 1;
	public const int RESULT_ITEM_NOT_OWNED = 8;

	// Only tests set this: then purchases are paid. The game never sets it.
	public static bool testPaid = false;
	// The store's private key that a paying test hands in; the server checks the signature with its public key.
	public static RSA testKey;

	// Events are raised inside the call that causes them (before it returns).
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;            // (message, response code)
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string, int> consumePurchaseFailedEvent;

	static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
	static int orders;

	public static void init(string publicKey) { EngineHost.Report("billing", "init"); }

	public static void queryInventory(string[] skus) { EngineHost.Report("billing", "queryInventory " + string.Join(",", skus)); }

	public static void purchaseProduct(string sku, string developerPayload) {
		EngineHost.Report("billing", "purchase " + sku + " payload " + developerPayload + (testPaid ? " -> paid" : " -> cancelled"));
		if (!testPaid) {
			if (purchaseFailedEvent != null) purchaseFailedEvent("User canceled.", RESULT_USER_CANCELED);
			return;
		}
		GooglePurchase p = new GooglePurchase();
		p.productId = sku;
		p.developerPayload = developerPayload;
		string orderId = "GPA.STANDIN-" + (++orders).ToString("D4");
		p.originalJson = JsonSerializer.Serialize(new Dictionary<string, object> {
			{ "orderId", orderId }, { "productId", sku }, { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
			{ "purchaseState", 0 }, { "developerPayload", developerPayload }, { "purchaseToken", "token." + orderId } });
		p.signature = Convert.ToBase64String(testKey.SignData(Encoding.UTF8.GetBytes(p.originalJson), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
		owned[sku] = p;
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(p);
	}

	public static void consumeProduct(string sku) {
		GooglePurchase p;
		bool ok = owned.TryGetValue(sku, out p) && owned.Remove(sku);
		EngineHost.Report("billing", "consume " + sku + (ok ? "" : " -> not owned"));
		if (ok) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
		else if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent("Item not owned.", RESULT_ITEM_NOT_OWNED);
	}

	public static void unbindService() { EngineHost.Report("billing", "unbind"); }
}
