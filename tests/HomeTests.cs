using System.IO;
using System.Text.Json.Nodes;
using Xunit;

// The home screen (issue 7): built from Home/init, the information image, the profile, the cat list.
public class HomeTests : IClassFixture<SharedServer>
{
	readonly Server server;

	public HomeTests(SharedServer shared) { server = shared.Server; }

	[Fact]
	public void HomeIsBuiltFromTheServersData()
	{
		string output = server.Play(null, [.. Server.ToHome, "scene", "show homeMain", "show HomeBg", "show homeUI/ButtonPresent", "show cat(Clone)", "show accessory_102", "show accessory_108",
			"show nadePoint(Clone)", "show Panel"]);
		Assert.Contains("DBAccessor send : Home/init", output);
		Assert.Contains("scene home", output);
		Assert.Contains("canNum \"2\"", output);
		// bowls at places 1 and 2, accessories 101 and 108 at places 1 and 2, place 3 empty
		Assert.Matches("foodPlace1\\s+foodPutItem\\(Clone\\) sprite=food_001_.*\\s+accessoryPlace1\\s+accessoryPutItem\\(Clone\\)\\s+accessory sprite=accessory_101_m", output);
		Assert.Matches("foodPlace2\\s+foodPutItem\\(Clone\\) sprite=food_002_.*\\s+accessoryPlace2\\s+accessoryPutItem\\(Clone\\)\\s+accessory sprite=accessory_108_m", output);
		Assert.Matches("foodPlace3\\s+accessoryPlace3\\s+>", output);
		Assert.Contains("HomeBg sprite=homebg_11121", output);
		Assert.Contains("  HomePresentNum\n", output.Replace("\r", ""));
		// the first cat (ミケ, cat 1) and the accessories worn by クロ (102) and モモ (108)
		Assert.Contains("pic sprite=basecat_001_", output);
		Assert.Contains("accessory_102 sprite=accessory_102_m", output);
		Assert.Contains("accessory_108 sprite=accessory_108_m", output);
		// nade points 2 of 3, the menu and the unseen information image under the panel
		Assert.Matches("heart2\\s+heart3 \\(inactive\\)", output);
		Assert.Contains("homeMenu(Clone)", output);
		Assert.Contains("information(Clone)", output);
		Assert.DoesNotContain("[error]", output);
	}

	[Fact]
	public void HomeWithNoCatsAndNoGiftsBuildsTheRestWithoutTheBadge()
	{
		using (Server empty = new Server(edit: data =>
		{
			foreach (JsonNode cat in data["template"]["cats"].AsArray()) cat["place_id"] = 0;
			data["template"]["gifts"] = new JsonArray();
		}))
		{
			string output = empty.Play(null, [.. Server.ToHome, "show cat(Clone)", "show homeMain/canNum", "show nadePoint(Clone)/timeLabel", "show homeUI/ButtonPresent"]);
			Assert.Contains("HomePresentNum (hidden)", output);
			Assert.Contains("no active object cat(Clone)", output);
			Assert.Contains("canNum \"2\"", output);
			Assert.Contains("timeLabel \"あと", output);
			Assert.DoesNotContain("[error]", output);
		}
	}

	[Fact]
	public void InformationImageShowsUntilClosed()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		string first = server.Play(data, [.. Server.ToHome, "show Panel", "tap information(Clone)/frame/ButtonInformationClose", "show Panel", "prefs"]);
		string[] steps = first.Split("\n> ");
		Assert.Contains("information(Clone)", steps[4]);
		Assert.DoesNotContain("information(Clone)", steps[6]);
		Assert.Contains("\"info_id_2\":2", steps[7]);

		// once seen, the image stays away (info id 1 has a newer number, but only id 2 counts)
		Assert.DoesNotContain("information(Clone)", server.Play(data, [.. Server.ToHome, "show Panel"]));
	}

	// The cat button opens the cat list; its close button removes it.
	[Fact]
	public void CatButtonOpensTheCatListAndItsCloseRemovesIt()
	{
		string output = server.Play(null, [.. Server.ToHome, "tap homeUI/ButtonCat", "wait 5", "show catSelect(Clone)", "tap catSelect(Clone)/buttonClose", "wait 5", "show catSelect(Clone)"]);
		Assert.Contains("[sound] play 03_window", output);
		Assert.StartsWith("catSelect(Clone)\n", Server.Shown(output, "catSelect(Clone)"));
		Assert.Contains("no active object catSelect(Clone)", output.Substring(output.IndexOf("> tap catSelect")));
	}

	// The profile edit is sent to the server: the last one shows after a relaunch; a refused one shows the error, keeps the window and the old values.
	[Fact]
	public void ProfileEditIsKeptByTheServer()
	{
		string[] open = [.. Server.ToHome, "tap homeUI/ButtonProfile", "wait 5"];
		string[] edit = ["type profile(Clone)/nameInput みけ", "type profile(Clone)/birthdayInput 2001/02/03", "tap profile(Clone)/buttonDecide", "wait 30"];
		string dir = Server.DataDir();
		server.Play(dir, [.. open, .. edit, "tap homeUI/ButtonProfile", "wait 5", "type profile(Clone)/nameInput たま", "type profile(Clone)/birthdayInput 1999/12/31", "tap profile(Clone)/buttonDecide", "wait 30"]);
		Assert.Contains("nameInput \"たま\"\n  birthdayInput \"1999/12/31\"", server.Play(dir, [.. open, "show profile(Clone)"]));
		using (Server failing = new Server(fail: "Index/updateProfile"))
		{
			dir = Server.DataDir();
			string output = failing.Play(dir, [.. open, .. edit, "show dialogPopup(Clone)/message", "show profile(Clone)"]);
			Assert.Contains("message \"プロフィールの更新にしっぱいしたにゃ！\"", output);
			Assert.Contains("nameInput \"みけ\"", Server.Shown(output, "profile(Clone)"));
			Assert.Contains("nameInput \"ゲスト\"\n  birthdayInput \"2000/01/01\"", failing.Play(dir, [.. open, "show profile(Clone)"]));
		}
	}
}
