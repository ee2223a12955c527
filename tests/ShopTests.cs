using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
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

	[Fact]
	public void ExchangeLowersTheShownBalance()
	{
		string output = server.Play(null, [.. Exchange, "show shopMain", "tap " + Rows + "#0", "wait 30", "show shopMain/bellLabel"]);
		Assert.Contains("bellLabel \"1200\"", Server.Shown(output, "shopMain"));
		Assert.Contains("DBAccessor send : Shop/ExchangeItem", output);
		Assert.Contains("bellLabel \"1100\"", Server.Shown(output, "shopMain/bellLabel"));
	}

	// The unpaid store cancels: the cancel dialog, and the payload is gone at the server (deleting it again is refused).
	// A receipt made by hand for a pending payload is refused: the shipped data holds no store key.
	[Fact]
	public async Task PurchaseCancelledDeletesThePayload()
	{
		string output = server.Play(null, Buy);
		Assert.Contains("message \"キャンセルしたにゃ！\"", Server.Shown(output, "dialogPopup(Clone)"));
		Assert.DoesNotContain("BuyItemForAndroid", output);
		string payload = Regex.Match(output, @"\[billing\] purchase shop_item_1 payload (\w+) -> cancelled").Groups[1].Value;
		string guid = Regex.Match(output, "\"guid\":\"(\\w+)\"").Groups[1].Value;
		Assert.Contains("DBAccessor send : Shop/deletePayloadID", output);
		using (HttpClient http = new HttpClient())
		{
			FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "uniqueID", guid }, { "payloadID", payload } });
			HttpResponseMessage answer = await http.PostAsync(server.Url + "/Shop/deletePayloadID", form);
			Assert.Equal(400, (int)JsonNode.Parse(await answer.Content.ReadAsStringAsync())["result_code"]);
			answer = await http.PostAsync(server.Url + "/Shop/getPayloadID", form);
			string pending = (string)JsonNode.Parse(await answer.Content.ReadAsStringAsync())["result"]["payload_id"];
			form = new FormUrlEncodedContent(new Dictionary<string, string> { { "uniqueID", guid }, { "paymentID", "1" },
				{ "jsonData", "{\"developerPayload\":\"" + pending + "\"}" }, { "signature", "c2lnbmVk" } });
			answer = await http.PostAsync(server.Url + "/Shop/BuyItemForAndroid", form);
			Assert.Equal(400, (int)JsonNode.Parse(await answer.Content.ReadAsStringAsync())["result_code"]);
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

	[Fact]
	public void TabsFilterTheRowsByItemType()
	{
		string output = server.Play(null, [.. Exchange, "show " + Rows, "tap shopUISwitcher/itemWindow/tab2", "wait 10", "show " + Rows]);
		string first = Server.Shown(output, Rows), second = Server.Shown(output, Rows, "tab2");
		Assert.Contains("nameLabel \"猫缶\"", first);
		Assert.DoesNotContain("ShopScrollAccessory", first);
		Assert.Contains("nameLabel \"まくら\"", second);
		Assert.Contains("nameLabel \"メイドふく\"", second);
		Assert.DoesNotContain("猫缶", second);
	}
}
