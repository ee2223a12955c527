using System.Linq;
using Xunit;

// The camera gacha (issue 15): the fish draw, the fish and SR checks, the instant shop, the line-up, the banners.
public class GachaTests : IClassFixture<SharedServer>
{
	readonly Server server;
	public GachaTests(SharedServer shared) { server = shared.Server; }

	static readonly string[] Gacha = [.. Server.ToHome, "tap homeUI/ButtonCameraGacha", "wait 120"];
	const string Draw = "cameraGacha(Clone)/";
	const string Input = "userCatNameInputWindow(Clone)";
	const string Shop = "cameraGachaInstantShop(Clone)/itemShopWindow(Clone)/";
	// From the birth: the default name (or a typed one), sent, then back to the gacha.
	static string[] Name(string name) => ["wait 360", "tap birth(Clone)/buttonNext", "wait 30", "type " + Input + "/userCatName " + name, "tap " + Input + "/buttonDecide",
		"wait 30", "tap userCatNameInputConfirmWindow(Clone)/buttonSend", "wait 30", "show catIconDialog(Clone)", "tap catIconDialog(Clone)/buttonOK", "wait 120"];

	[Fact]
	public void FishDrawEndsInANamedCatAndFewerFish()
	{
		string output = server.Play(null, [.. Gacha, "show cameraGachaLabel(Clone)", "tap " + Draw + "ButtonCameraGachaOne", "wait 30", "show dialogPopup(Clone)",
			"tap dialogPopup(Clone)/buttonYes", "wait 30", "scene", .. Name("ポチ"), "scene", "show cameraGachaLabel(Clone)"]);
		Assert.Contains("fishNum \"12\"", Server.Shown(output, "cameraGachaLabel(Clone)"));
		Assert.Contains("おさかな5個を使用してにゃんこするかにゃ？", Server.Shown(output, "dialogPopup(Clone)"));
		Assert.Contains("scene birth", output);
		Assert.Contains("DBAccessor send : CameraLot/sendUserCatName", output);
		Assert.Contains("message \"ポチ\"", Server.Shown(output, "catIconDialog(Clone)"));
		Assert.Contains("scene cameraGacha", output.Substring(output.IndexOf("catIconDialog(Clone)/buttonOK")));
		Assert.Contains("fishNum \"7\"", Server.Shown(output, "cameraGachaLabel(Clone)", "catIconDialog(Clone)/buttonOK"));
	}

	// Too few fish: the shop offer; Yes opens the instant shop, whose unpaid purchase ends cancelled; closing it restores the labels.
	// With the cat box full, the SR button offers the exchange shop instead.
	[Fact]
	public void TooFewFishOpensTheInstantShopAndAFullBoxStopsTheSRDraw()
	{
		using (Server poor = new Server(edit: data => { data["template"]["UserData"]["bell_gold"] = 3; data["template"]["UserData"]["fish"] = 3; data["template"]["cat_box_num_max"] = 5; }))
		{
			string output = poor.Play(null, [.. Gacha, "tap " + Draw + "ButtonCameraGachaOne", "wait 30", "show dialogPopup(Clone)", "tap dialogPopup(Clone)/buttonYes", "wait 120",
				"show " + Shop + "ShopScrollItemView", "tap " + Shop + "ShopScrollItemView/scrollView/grid#1", "wait 60", "show dialogPopup(Clone)", "tap dialogPopup(Clone)/buttonOK", "wait 30",
				"tap " + Shop + "buttonClose", "wait 30", "show Panel", "tap " + Draw + "ButtonCameraGachaSR", "wait 30", "show dialogPopup(Clone)"]);
			Assert.Contains("おさかなが足りないにゃ！おみせで買うにゃ？", Server.Shown(output, "dialogPopup(Clone)"));
			Assert.DoesNotContain("doRareGasya", output);
			Assert.Contains("nameLabel \"おさかな10個\"", Server.Shown(output, Shop + "ShopScrollItemView"));
			Assert.Contains("-> cancelled", output);
			Assert.Contains("キャンセルしたにゃ！", Server.Shown(output, "dialogPopup(Clone)", "grid#1"));
			string panel = Server.Shown(output, "Panel");
			Assert.Contains("nowLoading (inactive)", panel);
			Assert.Contains("cameraGachaLabel(Clone)\n", panel);
			Assert.Contains("urlBannerManager(Clone)\n", panel);
			Assert.Contains("にゃんこがいっぱいにゃ！", Server.Shown(output, "dialogPopup(Clone)", "ButtonCameraGachaSR"));
			Assert.DoesNotContain("doSRTicketGasya", output);
		}
	}

	// The one SR ticket draws an SR cat; the next tap finds no ticket.
	[Fact]
	public void SRTicketDrawsThenNoTicketIsLeft()
	{
		string output = server.Play(null, [.. Gacha, "tap " + Draw + "ButtonCameraGachaSR", "wait 30", "tap dialogPopup(Clone)/buttonYes", "wait 30", .. Name(""),
			"show cameraGachaLabel(Clone)", "tap " + Draw + "ButtonCameraGachaSR", "wait 30", "show dialogPopup(Clone)"]);
		Assert.Contains("DBAccessor send : CameraGacha/doSRTicketGasya", output);
		Assert.Matches("message \"(シロ|キング)\"", Server.Shown(output, "catIconDialog(Clone)"));
		Assert.Contains("SRTicketNum \"0\"", Server.Shown(output, "cameraGachaLabel(Clone)"));
		Assert.Contains("SRチケットをもってないにゃ！", Server.Shown(output, "dialogPopup(Clone)", "cameraGachaLabel(Clone)"));
		Assert.Single(output.Split("doSRTicketGasya").Skip(1));
	}

	// The SR line-up holds only SR cats; the fish line-up holds all with their marks.
	[Fact]
	public void SRLineUpShowsOnlySRCats()
	{
		const string List = "cameraGachaList(Clone)";
		string output = server.Play(null, [.. Gacha, "tap " + Draw + "ButtonCameraGachaList_SR", "wait 60", "show " + List, "tap " + List + "/buttonClose", "wait 30",
			"tap " + Draw + "ButtonCameraGachaList_Rare", "wait 60", "show " + List]);
		string[] sr = Server.Shown(output, List).Split("cameraGachaListItem(Clone)\n").Skip(1).ToArray();
		Assert.Equal(new[] { "シロ", "キング" }, sr.Select(r => r.Split('"')[1]));
		Assert.All(sr, r => Assert.Contains("SR\n", r));
		string rare = Server.Shown(output, List, "List_Rare");
		Assert.Equal(8, rare.Split("cameraGachaListItem(Clone)\n").Length - 1);
		Assert.Contains("name \"ミケ\"\n        catPic sprite=reward_09_001_s\n        N\n", rare);
	}

	// Leaving: the home button goes home, the self-camera button to the camera.
	[Fact]
	public void HomeAndSelfCameraButtonsLeaveTheGacha()
	{
		string output = server.Play(null, [.. Gacha, "tap " + Draw + "ButtonCameraGachaHome", "wait 120", "scene", "tap homeUI/ButtonCameraGacha", "wait 120",
			"tap " + Draw + "ButtonCameraGachaSelf", "wait 120", "scene"]);
		Assert.Contains("> scene\nscene home", output);
		Assert.Contains("> scene\nscene camera", output);
	}

	// A banner opens its notice page; closing it (the page, then the window's button while it goes) keeps the notice's number (info 1 is no. 3),
	// and the banner opens the page again.
	[Fact]
	public void BannerOpensTheNoticePageAgainAfterItIsClosed()
	{
		const string Banner = "Panel/urlBannerManager(Clone)#0";
		string output = server.Play(null, [.. Gacha, "tap " + Banner, "wait 60", "show Panel/notice(Clone)", "send uniWebViewer(Clone) WebViewDone",
			"tap Panel/notice(Clone)/uniWebViewerWindow(Clone)/buttonClose", "wait 60", "show Panel", "prefs", "tap " + Banner, "wait 60"]);
		Assert.DoesNotContain("[error]", output);
		Assert.Contains("uniWebViewerWindow(Clone)", Server.Shown(output, "Panel/notice(Clone)"));
		Assert.DoesNotContain("notice(Clone)", Server.Shown(output, "Panel"));
		Assert.Contains("\"info_id_1\":3", output.Substring(output.IndexOf("> prefs")));
		Assert.Equal(2, output.Split("[webview] show " + server.Url + "/resource/page/campaign.html").Length - 1);
	}

	[Fact]
	public void BannersRotate()
	{
		const string Banners = "Panel/urlBannerManager(Clone)";
		string output = server.Play(null, [.. Gacha, "show " + Banners, "wait 300", "show " + Banners]);
		string before = Server.Shown(output, Banners), after = Server.Shown(output, Banners, "wait 300");
		Assert.Equal(new[] { false, true }, before.Split('\n').Skip(1).Select(l => l.EndsWith("(hidden)")));
		Assert.Equal(new[] { true, false }, after.Split('\n').Skip(1).Select(l => l.EndsWith("(hidden)")));
	}
}
