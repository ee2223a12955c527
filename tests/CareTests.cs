using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

// Stroking and caring for the home cats (issue 8): CatHome's voices, hearts and reports, ButtonUseCan, NadePoint.
public class CareTests : IClassFixture<SharedServer>
{
	const string Cat = "cat(Clone)/picParent";
	readonly Server server;

	public CareTests(SharedServer shared) { server = shared.Server; }

	static int Count(string text, string pattern) { return Regex.Matches(text, pattern).Count; }

	// What each command of the given kind printed, in order.
	static string[] Steps(string output, string command) { return output.Split("\n> ").Where(s => s.StartsWith(command)).ToArray(); }

	[Fact]
	public void StrokingACatPlaysVoicesHeartsAndReports()
	{
		string output = server.Play(null, [.. Server.ToHome, "swipe " + Cat + " 300", "show heart(Clone)"]);
		Assert.Equal(3, Count(output, "DBAccessor send : Home/nadeVoice"));
		Assert.Equal(3, Count(output, @"voiceID:\d+ charaID:1\n"));
		Assert.Equal(300 / 16, Count(output, @"\[sound\] play 11_nadenade"));
		Assert.Contains("heart(Clone)", Steps(output, "show")[0]);
		Assert.DoesNotContain("[error]", output);
	}

	[Fact]
	public void VoicesComePast10And120And240StrokingFramesAndResetAfter300IdleFrames()
	{
		string output = server.Play(null, [.. Server.ToHome, "swipe " + Cat + " 10", "swipe " + Cat + " 1", "swipe " + Cat + " 109", "swipe " + Cat + " 1",
			"swipe " + Cat + " 119", "swipe " + Cat + " 1", "wait 200", "swipe " + Cat + " 11", "wait 320", "swipe " + Cat + " 11"]);
		Assert.Equal(new[] { 0, 1, 0, 1, 0, 1, 0, 1 }, Steps(output, "swipe").Select(s => Count(s, @"play 001_0\d\d vol")).ToArray());
	}

	[Fact]
	public void OnlyOneVoiceReportIsInFlightForAllCats()
	{
		// all cats at one spot, ミケ asleep: one swipe strokes them all at once
		using (Server stacked = new Server(edit: data => {
			foreach (JsonNode place in data["master"]["house_places"].AsArray()) { place["pos_x"] = 0.0; place["pos_y"] = -1.0; }
			data["template"]["cats"][0]["anime_type"] = 10;
		}))
		{
			string[] steps = Steps(stacked.Play(null, [.. Server.ToHome, "swipe " + Cat + " 11", "swipe " + Cat + " 110"]), "swipe");
			Assert.Matches(@"play 001_10[89] vol", steps[0]);
			Assert.Matches(@"play 004_0\d\d vol", steps[0]);
			Assert.Matches(@"play 003_0\d\d vol", steps[0]);
			Assert.Equal(1, Count(steps[0], "Home/nadeVoice"));
			Assert.Equal(2, Count(steps[1], @"play 00[34]_0\d\d vol"));
			Assert.Equal(1, Count(steps[1], "Home/nadeVoice"));
		}
	}

	[Fact]
	public void CansHealFromTheCatAndTheNadePoints()
	{
		// a can on the cat fills the hearts (2 of 3), so the refill button then offers nothing
		string output = server.Play(null, [.. Server.ToHome, "tap cat(Clone)/ButtonUseCan", "show dialogPopup(Clone)/message", "tap dialogPopup(Clone)/buttonYes", "wait 5",
			"show loveUpLabel(Clone)", "show homeMain/canNum", "show nadePoint(Clone)", "tap nadePoint(Clone)/buttonHeal", "show itemConfirmDialog(Clone)"]);
		Assert.Contains("ミケを回復するにゃ？", output);
		Assert.Equal(1, Count(output, "DBAccessor send : Home/canHeal"));
		Assert.Contains("Label \"なつき+10\"", output);
		Assert.Contains("canNum \"1\"", output);
		Assert.Matches("heart3\\s+timeLabel \"なでポイント\"", output);
		Assert.Contains("no active object itemConfirmDialog(Clone)", output);

		// the refill button spends a can on the hearts; the home shows the cans left at once
		output = server.Play(null, [.. Server.ToHome, "tap nadePoint(Clone)/buttonHeal", "show itemConfirmDialog(Clone)/count", "tap itemConfirmDialog(Clone)/buttonYes", "wait 5",
			"show homeMain/canNum", "show nadePoint(Clone)"]);
		Assert.Contains("count \"× 2\"", output);
		Assert.Contains("canNum \"1\"", output);
		Assert.Matches("heart3\\s+timeLabel \"なでポイント\"", output);

		using (Server none = new Server(edit: data => data["template"]["UserData"]["can"] = 0))
		{
			output = none.Play(null, [.. Server.ToHome, "tap nadePoint(Clone)/buttonHeal", "show canShortageDialog(Clone)", "tap cat(Clone)/ButtonUseCan",
				"show dialogPopup(Clone)/message", "tap dialogPopup(Clone)/buttonYes", "wait 60", "scene"]);
			Assert.DoesNotContain("Home/canHeal", output);
			Assert.StartsWith("canShortageDialog(Clone)\n", Server.Shown(output, "canShortageDialog(Clone)"));
			Assert.Contains("猫缶がないのにゃあ", output);
			Assert.Contains("scene shop", output);
		}
	}

	// The "あと m:ss" that a show printed, in seconds.
	static int Left(string shown) { Match m = Regex.Match(shown, "あと(\\d):(\\d\\d)\""); return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value); }

	[Fact]
	public void NadePointsCountDownRecoverAndScheduleTheNotification()
	{
		// the template user has 2 points and np_left_time 120: the next point in 180 s
		string output = server.Play(null, [.. Server.ToHome, "show nadePoint(Clone)/timeLabel", "wait 600", "show nadePoint(Clone)/timeLabel", "wait 6600",
			"pause 1", "wait 3600", "show nadePoint(Clone)"]);
		string[] shown = Steps(output, "show");
		int[] left = shown.Take(2).Select(Left).ToArray();
		Assert.InRange(left[0], 170, 179);
		Assert.Equal(10, left[0] - left[1]);
		// scheduled once the np_left_time has passed since the start (here on the return after 120 s)
		Assert.DoesNotContain("[fellopush] schedule", output.Substring(0, output.IndexOf("> pause")));
		Assert.Matches(@"\[fellopush\] schedule \d+ at .*: なでポイントが回復したにゃ！", output);
		Assert.Matches("heart3\\s+timeLabel \"なでポイント\"", shown[2]);

		// one point, the next due in 300 s: the notice (scheduled on the return) is for full hearts, 600 s after the start
		using (Server one = new Server(edit: data => { data["template"]["UserData"]["nade_point"] = 1; data["template"]["UserData"]["np_left_time"] = 0; }))
		{
			System.DateTime before = System.DateTime.UtcNow;
			output = one.Play(null, [.. Server.ToHome, "pause 1"]);
			System.DateTime at = System.DateTime.Parse(Regex.Match(output, @"\[fellopush\] schedule \d+ at (.*):").Groups[1].Value);
			Assert.InRange((at - before).TotalSeconds, 590, 600 + (System.DateTime.UtcNow - before).TotalSeconds);
		}
	}

	[Fact]
	public void TimeAwayIsCreditedOnResume()
	{
		// no points, the first 5 s away at home: the player leaves for 6 s, then launches again
		using (Server soon = new Server(edit: data => { data["template"]["UserData"]["nade_point"] = 0; data["template"]["UserData"]["np_left_time"] = 295; }))
		{
			string dir = Server.DataDir();
			string first = soon.Play(dir, [.. Server.ToHome, "show nadePoint(Clone)", "pause 6", "show nadePoint(Clone)"]);
			string[] shown = Steps(first, "show");
			string relaunch = soon.Play(dir, [.. Server.ToHome, "show nadePoint(Clone)"]);
			Assert.Matches("heart1 \\(inactive\\)[\\s\\S]*timeLabel \"あと0:0\\d\"", shown[0]);
			Assert.Matches("heart1\\s+heart2 \\(inactive\\)", shown[1]);
			Assert.Matches("heart1\\s+heart2 \\(inactive\\)", relaunch);
			Assert.InRange(Left(shown[1]) - Left(relaunch), 0, 15);
			// the notice is scheduled and cancelled under the registered id, after a relaunch too
			string id = Regex.Match(first, "\\[fellopush\\] \\w+ (\\d+)").Groups[1].Value;
			Assert.NotEqual("0", id);
			Assert.Contains("[fellopush] cancel " + id, relaunch);
		}
	}
}
