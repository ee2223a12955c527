using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StbImageWriteSharp;
using Xunit;

// The self camera, the birth of a cat and its name (issue 14): the webcam stand-in shows a PNG made here.
public class CameraTests : IClassFixture<SharedServer>
{
	readonly Server server;
	public CameraTests(SharedServer shared) { server = shared.Server; }

	static readonly string[] Shot = [.. Server.ToHome, "tap homeUI/ButtonCamera", "wait 120", "tap sceneTakePhoto/takePhotoButton", "wait 120"];
	static readonly string[] Born = [.. Shot, "tap sceneResult/selectConfirm", "wait 360", "show Panel", "tap birth(Clone)/buttonNext", "wait 30"];
	const string Input = "userCatNameInputWindow(Clone)";
	const string Confirm = "userCatNameInputConfirmWindow(Clone)";

	// A 64x64 picture: red and white checks, faint grey checks, or (flat) plain grey.
	static string Picture(bool red, bool flat = false)
	{
		byte[] rgb = new byte[64 * 64 * 3];
		for (int i = 0; i < 64 * 64; i++)
		{
			bool dark = (i % 64 / 8 + i / 64 / 8) % 2 == 1;
			byte grey = (byte)(flat ? 128 : dark ? 116 : 140);
			rgb[i * 3] = (byte)(red ? (dark ? 200 : 240) : grey);
			rgb[i * 3 + 1] = rgb[i * 3 + 2] = (byte)(red ? (dark ? 30 : 240) : grey);
		}
		string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "frame.png");
		using (FileStream stream = File.Create(file)) new ImageWriter().WritePng(rgb, 64, 64, ColorComponents.RedGreenBlue, stream);
		return file;
	}

	static string PlayWith(Server server, bool red, params string[] commands) { return PlayWith(server, Picture(red), null, commands); }

	static string PlayWith(Server server, string picture, string dataDir, string[] commands)
	{
		System.Environment.SetEnvironmentVariable("GAME_WEBCAM_PNG", picture);
		try { return server.Play(dataDir, commands); }
		finally { System.Environment.SetEnvironmentVariable("GAME_WEBCAM_PNG", null); }
	}

	// A flat picture shows no cat: the detector answers no colour and the game picks one of its four.
	[Fact]
	public void TwoPicturesGiveTwoColoursAndStarCounts()
	{
		string red = Server.Shown(PlayWith(server, true, [.. Shot, "show sceneResult"]), "sceneResult");
		string output = PlayWith(server, Picture(false, flat: true), null, [.. Shot, "show sceneResult"]);
		string flat = Server.Shown(output, "sceneResult");
		Assert.Contains("labelColor \"茶\"", red);
		Assert.DoesNotContain("(inactive)", red.Substring(red.IndexOf("stars")));
		Assert.Contains("色コード:0", output);
		Assert.Matches("labelColor \"(青・灰|黒|茶|白)\"", flat);
		Assert.Contains("star2 (inactive)", flat);
		Assert.Contains("labelNumToday \"3\"", flat);
		Assert.Contains("closeConfirm (inactive)", flat);
	}

	// Shutter, birth, a name: back at the camera, one draw less today.
	[Fact]
	public void ShutterBirthAndNameShowTheNamedCatAndOneDrawLessToday()
	{
		string output = PlayWith(server, false, [.. Born, "type " + Input + "/userCatName タマ", "tap " + Input + "/buttonDecide", "wait 30",
			"tap " + Confirm + "/buttonSend", "wait 30", "show catIconDialog(Clone)", "tap catIconDialog(Clone)/buttonOK", "wait 120", "scene",
			"tap sceneTakePhoto/takePhotoButton", "wait 120", "show sceneResult/labelNumToday"]);
		Assert.Contains("DBAccessor send : CameraGacha/doSelfCameraGasya", output);
		Assert.Contains("Label \"しずかなのがすきにゃ\"", Server.Shown(output, "Panel"));
		Assert.Contains("message \"タマ\"", Server.Shown(output, "catIconDialog(Clone)"));
		Assert.Contains("scene camera", output);
		Assert.Contains("labelNumToday \"2\"", Server.Shown(output, "sceneResult/labelNumToday"));

		// a name the server does not save leads back to the input, not to the named cat
		using (Server refusing = new Server(fail: "CameraLot/sendUserCatName"))
		{
			output = PlayWith(refusing, false, [.. Born, "type " + Input + "/userCatName タマ", "tap " + Input + "/buttonDecide", "wait 30",
				"tap " + Confirm + "/buttonSend", "wait 30", "show " + Input]);
			Assert.Contains("DBAccessor send : CameraLot/sendUserCatName", output);
			Assert.DoesNotContain("名前をつけたにゃ", output);
			Assert.Contains("userCatName \"タマ\"", Server.Shown(output, Input));
		}
	}

	// The photo's line-up (grey, one star: ハイ) hides the result until it is closed.
	[Fact]
	public void LineUpShowsTheCatsThisPhotoCouldGive()
	{
		string output = PlayWith(server, false, [.. Shot, "tap sceneResult/buttonList", "wait 60", "show cameraGachaListDialog(Clone)", "show sceneResult",
			"tap cameraGachaListDialog(Clone)/buttonClose", "wait 5", "show sceneResult"]);
		Assert.Contains("icon sprite=reward_09_002_s\n          nameLabel \"ハイ\"", Server.Shown(output, "cameraGachaListDialog(Clone)"));
		Assert.Contains("no active object sceneResult", output);
		Assert.Contains("labelColor \"青・灰\"", Server.Shown(output, "sceneResult", "> tap cameraGachaListDialog"));
	}

	// An empty name takes the default without asking the server; a refused name shows the server's reason.
	[Fact]
	public void EmptyNameTakesTheDefaultAndARefusedNameShowsTheReason()
	{
		string output = PlayWith(server, false, [.. Born, "type " + Input + "/userCatName", "tap " + Input + "/buttonDecide", "wait 30",
			"show " + Confirm, "tap " + Confirm + "/buttonBack", "wait 30",
			"type " + Input + "/userCatName あいうえおかきくけこさし", "tap " + Input + "/buttonDecide", "wait 30", "show liliyaAnnounceDialog(Clone)"]);
		Assert.Contains("userCatName \"ハイ\"", Server.Shown(output, Confirm));
		Assert.DoesNotContain("Index/validate", output.Substring(0, output.IndexOf("> show " + Confirm)));
		Assert.Contains("DBAccessor send : Index/validate", output);
		Assert.Contains("message \"なまえが長すぎるにゃ！\n10文字までにゃ\"", Server.Shown(output, "liliyaAnnounceDialog(Clone)"));
		Assert.DoesNotContain("sendUserCatName", output);
	}

	// The result's save button puts each photo into the album; a full album refuses and nothing is written.
	[Fact]
	public void SavedPhotosReachTheAlbumUntilItIsFull()
	{
		string[] save = [.. Shot, "tap sceneResult/savePhotoButton", "wait 10", "show dialogPopup(Clone)", "prefs"];
		string dir = Server.DataDir();
		Assert.Contains("message \"アルバムに保存したにゃ！\"", PlayWith(server, Picture(true), dir, save));
		PlayWith(server, Picture(false), dir, save);
		Assert.Contains("countLabel \"002/100\"", server.Play(dir, [.. Server.ToHome, "tap homeUI/ButtonAlbum", "wait 60", "show albumCounts(Clone)"]));
		string full = PlayWith(server, Picture(false), Server.DataDir(("TEST_SHOOT_DATA_LIST", string.Join(",", Enumerable.Range(0, 100)))), save);
		Assert.Contains("message \"アルバムがいっぱいで\n保存できないにゃ！\"", full);
		Assert.Single(Regex.Matches(full.Substring(full.LastIndexOf("> prefs")), "TEST_SHOOT_DATA"));
	}

	// With as many house cats as places, the result offers the house-cat settings instead.
	[Fact]
	public void HouseFullOffersTheHouseCatSettings()
	{
		using (Server full = new Server(edit: data => data["template"]["UserData"]["house_cat_max"] = 3))
		{
			string output = PlayWith(full, false, [.. Shot, "show liliyaAnnounceDialog(Clone)", "tap liliyaAnnounceDialog(Clone)/buttonYes", "wait 120", "scene"]);
			Assert.Contains("家猫枠が空いてないにゃ！", Server.Shown(output, "liliyaAnnounceDialog(Clone)"));
			Assert.Contains("scene houseCat", output);
		}
	}
}
