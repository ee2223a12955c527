/*
 * Tests the gift box against servers whose template user keeps only chosen gifts. Each test builds
 * and disposes its own server because it edits the data. Gifts builds that server, Play prefixes
 * the commands that open the box from home, and After cuts the output so assertions see only what
 * followed a command.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class GiftTests
{
	const string Panel = "giftPanel(Clone)";
	const string Grid = Panel + "/giftList/scrollView/grid";
	static readonly string[] OpenBox = [.. Server.ToHome, "tap homeUI/ButtonPresent", "wait 10"];

	// The template user's gifts kept by index (0 and 1: 100 and 50 bells, 2: 5 gold bells, 3: 2 cans, 5: a cat); catMax > 0 limits the cat box.
	static Server Gifts(int catMax, params int[] keep)
	{
		return new Server(edit: data => {
			JsonNode user = data["template"];
			JsonArray gifts = user["gifts"].AsArray();
			// The order of keep sets the list order. A repeated index gives a repeated gift, and
			// an index past the template's list throws. DeepClone is needed because a
			// System.Text.Json node can have only one parent, so re-adding the original gifts into
			// the new array would throw.
			user["gifts"] = new JsonArray(keep.Select(i => gifts[i].DeepClone()).ToArray());
			// Zero or less leaves the template's cat box limit as it is.
			if (catMax > 0) user["cat_box_num_max"] = catMax;
		});
	}

	static string Play(Server server, params string[] commands) { return server.Play(null, OpenBox.Concat(commands).ToArray()); }

	/// <summary>
	/// It cuts from the last occurrence, so a repeated command yields only its final output. A
	/// command absent from the output makes LastIndexOf return -1, and Substring then throws.
	/// </summary>
	static string After(string output, string command) { return output.Substring(output.LastIndexOf("> " + command)); }

	[Fact]
	public void ReceiveOneLeavesTheListAndTheServer()
	{
		// Four gifts are kept, which gives the "004/200" counter; index 2 of the kept list is the
		// 5 gold bells.
		using (Server server = Gifts(0, 0, 1, 2, 5))
		{
			string label = "show " + Panel + "/labelNumGiftNow";
			// Row #2 is the third kept gift, the gold bells, which is why the dialog shows
			// goldBell with a count of 5.
			string output = Play(server, label, "tap " + Grid + "#2", "show receiveGiftDialog(Clone)", "tap receiveGiftDialog(Clone)/buttonYes",
				label, "show " + Grid, "tap " + Panel + "/buttonClose", "wait 10", "tap homeUI/ButtonPresent", "wait 10", label);
			Assert.Contains("labelNumGiftNow \"004/200\"", output);
			Assert.Contains("DBAccessor send : Gift/receiveGift", output);
			string dialog = After(output, "show receiveGiftDialog(Clone)");
			Assert.Contains("itemIcon sprite=goldBell", dialog);
			Assert.Contains("countLabel \"5\"", dialog);
			string list = After(output, "show " + Grid);
			Assert.DoesNotContain("うんえいからのおくりものにゃ", list);
			// Splitting on the item name and subtracting one counts occurrences, so three of the
			// four rows remain.
			Assert.Equal(3, list.Split("giftItem(Clone)").Length - 1);
			// After the receipt and again in the box reopened from the server
			Assert.Equal(2, output.Split("labelNumGiftNow \"003/200\"").Length - 1);
		}
	}

	[Fact]
	public void ReceiveAllSumsTheBellsAndLeavesAnEmptyBox()
	{
		using (Server server = Gifts(0, 0, 1, 2, 3, 5))
		{
			string output = Play(server, "tap " + Panel + "/buttonReceiveAll", "wait 5", "show receiveGiftDialog(Clone)",
				"tap receiveGiftDialog(Clone)/buttonYes", "wait 10", "show homeMain/canNum", "tap homeUI/ButtonPresent", "wait 10", "show liliyaAnnounceDialog(Clone)", "show " + Panel);
			Assert.Contains("DBAccessor send : Gift/receiveManyGifts", output);
			string dialog = After(output, "show receiveGiftDialog(Clone)");
			// The 100 and 50 bell gifts must merge into one bell line with a count of 150. The \r
			// removal keeps the match independent of line endings.
			Assert.Single(dialog.Split('\n'), line => line.Contains("sprite=bell"));
			Assert.Contains("sprite=bell\n          countLabel \"150\"", dialog.Replace("\r", ""));
			Assert.Contains("countLabel \"5\"", dialog);
			Assert.Contains("sprite=reward_09_007_s", dialog);
			// the 2 cans show on the home as soon as the emptied box closes
			Assert.Contains("canNum \"4\"", output);
			Assert.Contains("message \"おくりものはないにゃ！\"", output);
			Assert.Contains("no active object " + Panel, After(output, "show " + Panel));
		}
	}

	[Fact]
	public void AFullCatBoxKeepsTheCatInTheList()
	{
		// The cat box limit is 5, with the bells at row #0 and the cat at row #1; both the single
		// receipt and Receive All are refused for the cat.
		using (Server server = Gifts(5, 0, 5))
		{
			string output = Play(server, "tap " + Grid + "#1", "show dialogPopup(Clone)/message", "tap dialogPopup(Clone)/buttonOK", "wait 2",
				"tap " + Panel + "/buttonReceiveAll", "show dialogPopup(Clone)/message", "tap dialogPopup(Clone)/buttonOK", "wait 2", "show " + Panel);
			Assert.Contains("message \"いっぱいで受け取れないにゃ！\"", output);
			Assert.Contains("message \"所持数がいっぱいで、にゃんこが受け取れなかったにゃ！\"", output);
			Assert.DoesNotContain("receiveGiftDialog(Clone)", output);
			string list = After(output, "show " + Panel);
			// "001" means Receive All took the bells and left only the cat.
			Assert.Contains("labelNumGiftNow \"001/200\"", list);
			Assert.Contains("あたらしいにゃんこがきたにゃ", list);
		}
	}
}
