using System;
using System.Security.Cryptography;
using Xunit;

// The shop (issue 13): the exchange, the store purchase (cancelled by the unpaid stand-in, or paid inside a test), the tabs.
public class ShopTests : IClassFixture<SharedServer>
{
	readonly Server server;
	public ShopTests(SharedServer shared) { server = shared.Server; }

	static readonly string[] Exchange = [.. Server.ToHome, "tap homeUI/ButtonMenuExchange", "wait 60"];
	static readonly string[] Buy = [.. Exchange, "tap shopUISwitcher/buttonToShop", "wait 120", "tap shopUISwitcher/ShopScrollItemView/scrollView/grid#1", "wait 60",
		"show dialogPopup(Clone)", "show shopMain", "prefs"];
	const string Rows = "shopUISwitcher/ExchangeScrollItemView/scrollView/grid";

	// The accessory ぼうし for 500 bells: the balance drops and its row leaves the list.
	[Fact]
	public void ExchangeLowersTheShownBalanceAndTheOwnedRowLeaves()
	{
		string output = server.Play(null, [.. Exchange, "show shopMain", "tap shopUISwitcher/itemWindow/tab2", "wait 10", "tap " + Rows + "#0", "wait 30", "show shopMain/bellLabel", "show " + Rows]);
		Assert.Contains("bellLabel \"1200\"", Server.Shown(output, "shopMain"));
		Assert.Contains("DBAccessor send : Shop/ExchangeItem", output);
		Assert.Contains("bellLabel \"700\"", Server.Shown(output, "shopMain/bellLabel"));
		Assert.DoesNotContain("ぼうし", Server.Shown(output, Rows));
	}

	// The unpaid store cancels: the cancel dialog, and the payload is deleted.
	[Fact]
	public void PurchaseCancelledDeletesThePayload()
	{
		string output = server.Play(null, Buy);
		Assert.Contains("message \"キャンセルしたにゃ！\"", Server.Shown(output, "dialogPopup(Clone)"));
		Assert.DoesNotContain("BuyItemForAndroid", output);
		Assert.Contains("DBAccessor send : Shop/deletePayloadID", output);
	}

	// 50 bells: the 100-bell row is not sent, the list and the home button still work; a refused payload hides the overlay and says so.
	[Fact]
	public void ShortBalanceAndARefusedPayloadSendNothing()
	{
		using (Server poor = new Server(edit: d => d["template"]["UserData"]["bell"] = 50, fail: "Shop/getPayloadID"))
		{
			string output = poor.Play(null, [.. Exchange, "tap " + Rows + "#0", "wait 30", "show dialogPopup(Clone)", "tap dialogPopup(Clone)/buttonOK", "show " + Rows,
				"tap shopUISwitcher/buttonToShop", "wait 120", "tap shopUISwitcher/ShopScrollItemView/scrollView/grid#1", "wait 60", "show dialogPopup(Clone)", "show load",
				"tap dialogPopup(Clone)/buttonOK", "tap shopMain/buttonHome", "wait 60", "scene"]);
			Assert.Contains("message \"にゃんベルが足りないにゃ！\"", Server.Shown(output, "dialogPopup(Clone)"));
			Assert.DoesNotContain("Shop/ExchangeItem", output);
			Assert.Contains("nameLabel \"猫缶\"", Server.Shown(output, Rows));
			Assert.Contains("message \"決済を始められなかったにゃ！\"", Server.Shown(output, "dialogPopup(Clone)", "buttonToShop"));
			Assert.Contains("nowLoading (inactive)", Server.Shown(output, "load"));
			Assert.Contains("scene home", output);
		}
	}

	// Only here is the store stand-in set paid, signing with a key whose public half is in its server's data; the game runs in this process for it.
	[Fact]
	public void PurchasePaidBuysTheItemAndConsumesIt()
	{
		using RSA key = RSA.Create(2048);
		using Server signed = new Server(edit: data => data["master"]["store_public_key"] = Convert.ToBase64String(key.ExportSubjectPublicKeyInfo()));
		GoogleIAB.testPaid = true;
		GoogleIAB.testKey = key;
		string output;
		try
		{
			output = signed.PlayHere(null, Buy);
		}
		finally
		{
			GoogleIAB.testPaid = false;
			GoogleIAB.testKey = null;
		}
		Assert.Contains("-> paid", output);
		Assert.Contains("DBAccessor send : Shop/BuyItemForAndroid", output);
		Assert.Contains("[billing] consume shop_item_1\n", output);
		Assert.Contains("goldBellLabel \"22\"", Server.Shown(output, "shopMain"));
		Assert.DoesNotContain("キャンセル", output);
	}

	// The offer button shows in the shop only and opens the offer wall for the player.
	[Fact]
	public void OfferButtonOpensTheOfferWall()
	{
		string output = server.Play(null, [.. Exchange, "show buttonOffer(Clone)", "tap shopUISwitcher/buttonToShop", "wait 120", "tap buttonOffer(Clone)", "wait 30"]);
		Assert.Contains("no active object buttonOffer(Clone)", output);
		Assert.Matches(@"\[noah\] offer \w+ PORTRAIT", output.Substring(output.IndexOf("> tap buttonOffer")));
	}

	[Fact]
	public void TabsFilterTheRowsByItemType()
	{
		string output = server.Play(null, [.. Exchange, "show " + Rows, "tap shopUISwitcher/itemWindow/tab2", "wait 10", "show " + Rows]);
		string first = Server.Shown(output, Rows), second = Server.Shown(output, Rows, "tab2");
		Assert.Contains("nameLabel \"猫缶\"", first);
		Assert.DoesNotContain("ShopScrollAccessory", first);
		Assert.Contains("nameLabel \"ぼうし\"", second);
		Assert.Contains("nameLabel \"メイドふく\"", second);
		Assert.DoesNotContain("猫缶", second);
	}
}
