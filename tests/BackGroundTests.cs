/*
 * Exercises the home background change screen through the shared server. The tests cover the parts
 * list, the confirm dialog, the layout request sent to the server and the room lock marks, then
 * replay to see what the server kept. A second server with room_step 3 shows which parts that
 * setting unlocks.
 */
using System.Linq;
using Xunit;

// Changing the home background (issue 12): the parts list, the room lock, the change kept by the server.
public class BackGroundTests : IClassFixture<SharedServer>
{
	readonly Server server;
	public BackGroundTests(SharedServer shared) { server = shared.Server; }

	/// <summary>
	/// HomeBg is shown before the list opens, so the starting sprite appears in the output.
	/// </summary>
	static readonly string[] Change = [.. Server.ToHome, "show HomeBg", "tap homeUI/ButtonBackGroundChange", "wait 60"];
	const string Part = "backGroundScrollList(Clone)/scrollView/grid#";
	const string Dialog = "itemConfirmDialog(Clone)";

	[Fact]
	public void ChangeMovesPutNowAndTheServerKeepsTheLayout()
	{
		string data = Server.DataDir();
		string output = server.Play(data, [.. Change, "tap " + Part + "1", "wait 5", "show " + Dialog, "tap " + Dialog + "/buttonYes", "wait 60",
			"show " + Part + "0", "show " + Part + "1", "show backGroundChangePreview/previewSprite"]);
		Assert.Contains("HomeBg sprite=homebg_11121", output);
		Assert.Contains("message \"この背景にするにゃ？\"", Server.Shown(output, Dialog));
		Assert.Contains("DBAccessor send : HomeBg/updateHomeLayout", output);
		Assert.Contains("putNow (inactive)", Server.Shown(output, Part + "0"));
		Assert.DoesNotContain("putNow (inactive)", Server.Shown(output, Part + "1"));
		Assert.Contains("sprite=homebg_21121", Server.Shown(output, "backGroundChangePreview/previewSprite"));
		// A fresh launch on the same data directory must show the new sprite, so the server kept
		// the layout.
		Assert.Contains("HomeBg sprite=homebg_21121", server.Play(data, [.. Server.ToHome, "show HomeBg"]));
	}

	// Room 3's parts are locked below roomMaxNum 3 (the server's room_step): marked "impossible" and not choosable.
	[Fact]
	public void PartsOfAClosedRoomAreImpossible()
	{
		// Both servers run this script, and a dialog appears only if part 5 can be chosen.
		string[] look = [.. Change, "show backGroundChangePreview", "show " + Part + "3", "show " + Part + "5", "tap " + Part + "5", "wait 5", "show " + Dialog];
		string output = server.Play(null, look);
		Assert.Contains("lock01 (inactive)", Server.Shown(output, "backGroundChangePreview"));
		Assert.DoesNotContain("lock02 (inactive)", Server.Shown(output, "backGroundChangePreview"));
		// An inactive "impossible" mark means part 3 is choosable, while part 5 carries the mark.
		Assert.Contains("impossible (inactive)", Server.Shown(output, Part + "3"));
		Assert.DoesNotContain("impossible (inactive)", Server.Shown(output, Part + "5"));
		Assert.Contains("no active object " + Dialog, output);
		using (Server open = new Server(edit: d => d["template"]["UserData"]["room_step"] = 3))
		{
			output = open.Play(null, look);
			Assert.Contains("lock02 (inactive)", Server.Shown(output, "backGroundChangePreview"));
			Assert.Contains("impossible (inactive)", Server.Shown(output, Part + "5"));
			Assert.Contains("message \"この背景にするにゃ？\"", Server.Shown(output, Dialog));
		}
	}

	[Fact]
	public void TheCurrentPartIsNotChoosable()
	{
		// Part 0 is the part in place, as its putNow mark shows until a change, so tapping it
		// opens nothing and sends no update.
		string output = server.Play(null, [.. Change, "tap " + Part + "0", "wait 5", "show " + Dialog, "scene"]);
		Assert.Contains("no active object " + Dialog, output);
		Assert.DoesNotContain("updateHomeLayout", output);
	}
}
