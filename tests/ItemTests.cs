/*
 * Tests the accessory list, food bowls, accessory spots and the dress gift on home. Most tests
 * share one default server. Tests that need edited player data build their own. Tests that check
 * what a later launch sees pass the same data directory to two plays. Row indexes follow the list
 * order asserted first: rows 0 to 2 are foods and rows 3 to 6 are accessories.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

// Food, accessories and dresses (issues 11, 20): the accessory list, put food, refill a bowl, place and pick up an accessory, give a dress and stroke the dressed cat.
public class ItemTests : IClassFixture<SharedServer>
{
	// A default server shared by a test class (xunit wants a fixture with one public constructor, which Server has not).
	readonly Server server;
	public ItemTests(SharedServer shared) { server = shared.Server; }

	static readonly string[] Home = Server.ToHome;
	static readonly string[] List = [.. Home, "tap homeUI/ButtonAccessoryList", "wait 60"];
	/// <summary>
	/// The trailing '#' lets a row number be appended; TrimEnd strips it when the grid itself is
	/// shown.
	/// </summary>
	const string Row = "accessoryScrollList/scrollView/grid#";
	/// <summary>
	/// This is the bowl already at place 2, which the refill tests tap.
	/// </summary>
	const string Bowl = "homeMain/foodPlace2/foodPutItem(Clone)";

	[Fact]
	public void ListShowsFoodsFirstThenTheAccessoriesBySize()
	{
		string grid = Server.Shown(server.Play(null, [.. List, "show " + Row.TrimEnd('#')]), Row.TrimEnd('#'));
		// The two-space indent matches only the grid's direct children, and Skip(1) drops the
		// grid's own line. Each row's first line is then what follows the item prefix, such as
		// "Food001".
		string[] rows = grid.Split("\n  accessoryScrollItem").Skip(1).ToArray();
		Assert.Equal(new[] { "Food001", "Food002", "Food003", "Accessory001", "Accessory002", "Accessory003", "Accessory004" }, rows.Select(r => r.Split('\n')[0]));
		Assert.Contains("titleLabel \"ごはん\"", rows[0]);
		// Row 0's count is hidden; the eternal-food test shows this food is placed even with none
		// left.
		Assert.Contains("countLabel (inactive) \"× 1\"", rows[0]);
		Assert.Contains("countLabel \"× 3\"", rows[1]);
		Assert.Contains("sizeLabel \"S\"", rows[3]);
		Assert.Contains("sizeLabel \"L\"", rows[5]);
		Assert.Contains("itemNameLabel \"すず\"", rows[3]);
	}

	[Fact]
	public void PutFoodPlacesABowlThatTheNextHomeInitShows()
	{
		// The same directory is given to both plays, so the second launch continues from the first
		// one's data.
		string data = Server.DataDir();
		// Row 1, Food002, is chosen, then the empty spot at place 3 receives it.
		string output = server.Play(data, [.. List, "tap " + Row + "1", "wait 60", "show homeMain/foodPlace3", "tap homeMain/foodPlace3/foodSpot(Clone)", "wait 60"]);
		Assert.Contains("foodSpot(Clone)", Server.Shown(output, "homeMain/foodPlace3"));
		Assert.Contains("DBAccessor send : PutFood/put", output);
		output = server.Play(data, [.. Home, "show homeMain/foodPlace3", "tap homeUI/ButtonAccessoryList", "wait 60", "show " + Row + "1"]);
		Assert.Contains("foodPutItem(Clone) sprite=food_002_", Server.Shown(output, "homeMain/foodPlace3"));
		// Food002 went from "× 3" in the list test to "× 2" after one put.
		Assert.Contains("countLabel \"× 2\"", Server.Shown(output, Row + "1"));
	}

	[Fact]
	public void NoFoodOffersTheShopFromTheListAndTheBowl()
	{
		// Row 2 has no food, so the offer appears; No stays on the list. The bowl's refill then
		// reaches the same offer after one Right press, and Yes leads to the shop.
		string output = server.Play(null, [.. List, "tap " + Row + "2", "wait 5", "show liliyaImaginedDialog(Clone)", "tap liliyaImaginedDialog(Clone)/buttonNo", "wait 5", "scene",
			"tap accessoryListMain/buttonHome", "wait 60", "tap " + Bowl, "wait 5", "tap refillFoodDialog(Clone)/buttonRight", "tap refillFoodDialog(Clone)/buttonOK", "wait 5",
			"tap liliyaImaginedDialog(Clone)/buttonYes", "wait 60", "scene"]);
		Assert.Contains("title \"ごはんがないにゃ\"", Server.Shown(output, "liliyaImaginedDialog(Clone)"));
		Assert.Contains("> scene\nscene accessoryList", output);
		Assert.DoesNotContain("PutFood/put", output);
		Assert.Contains("> scene\nscene shop", output);
	}

	[Fact]
	public void RefillCyclesTheFoodsAndFillsTheBowl()
	{
		const string dialog = "refillFoodDialog(Clone)";
		// The first show comes before any Right press. The second comes after two presses, where
		// the cycle reaches the food whose count is hidden; OK then fills the bowl with food_001.
		string output = server.Play(null, [.. Home, "tap " + Bowl, "wait 5", "show " + dialog, "tap " + dialog + "/buttonRight", "tap " + dialog + "/buttonRight",
			"show " + dialog, "tap " + dialog + "/buttonOK", "wait 60", "show homeMain/foodPlace2"]);
		string first = Server.Shown(output, dialog);
		Assert.Contains("messageLabel \"高級かつおぶしを補充するにゃ？\"", first);
		Assert.Contains("countLabel \"×3\"", first);
		Assert.DoesNotContain("gaugeBG (inactive)", first);
		string eternal = Server.Shown(output, dialog, "> tap " + dialog + "/buttonRight");
		Assert.Contains("messageLabel \"かつおぶしを補充するにゃ？\"", eternal);
		Assert.Contains("countBG (inactive)", eternal);
		Assert.Contains("DBAccessor send : PutFood/put", output);
		Assert.Contains("sprite=food_001_", Server.Shown(output, "homeMain/foodPlace2"));
	}

	[Fact]
	public void EternalFoodIsUsableWithNoneLeft()
	{
		// Item 0 is the food in row 0; setting its count to 0 checks that it is still put.
		using (Server none = new Server(edit: d => d["template"]["items"][0]["item_num"] = 0))
		{
			string output = none.Play(null, [.. List, "show " + Row + "0", "tap " + Row + "0", "wait 60", "tap homeMain/foodPlace3/foodSpot(Clone)", "wait 60", "show homeMain/foodPlace3"]);
			Assert.Contains("countLabel (inactive)", Server.Shown(output, Row + "0"));
			Assert.Contains("foodPutItem(Clone) sprite=food_001_", Server.Shown(output, "homeMain/foodPlace3"));
		}
	}

	[Fact]
	public void PlaceAnAccessoryShowsItAtHomeAndMarksItPutNow()
	{
		// Row 4 is Accessory002, which puts sprite accessory_102 at the empty place 3. Its putNow
		// mark is inactive before and active after putAccessory.
		string output = server.Play(null, [.. List, "show " + Row + "4", "tap " + Row + "4", "wait 60", "tap homeMain/accessoryPlace3/accessorySpot(Clone)", "wait 60",
			"show homeMain/accessoryPlace3", "tap homeUI/ButtonAccessoryList", "wait 60", "show " + Row + "4"]);
		Assert.Contains("putNow (inactive)", Server.Shown(output, Row + "4"));
		Assert.Contains("DBAccessor send : Accessory/putAccessory", output);
		Assert.Contains("accessory sprite=accessory_102_m", Server.Shown(output, "homeMain/accessoryPlace3"));
		Assert.DoesNotContain("putNow (inactive)", Server.Shown(output, Row + "4", "putAccessory"));
	}

	[Fact]
	public void PickUpAfterYesDropsTheAccessoryFromHome()
	{
		const string dialog = "itemConfirmDialog(Clone)";
		string output = server.Play(null, [.. List, "tap " + Row + "3", "wait 5", "show " + dialog, "tap " + dialog + "/buttonNo", "wait 5", "show " + dialog,
			"tap " + Row + "3", "wait 5", "tap " + dialog + "/buttonYes", "wait 60", "show " + Row + "3", "tap accessoryListMain/buttonHome", "wait 60", "show homeMain/accessoryPlace1"]);
		Assert.Contains("\"設置中のアクセサリにゃ\n回収するにゃ？\"", Server.Shown(output, dialog));
		Assert.Contains("! ArgumentException: no active object " + dialog, output);
		Assert.Equal(1, output.Split("DBAccessor send : Accessory/pickAccessory").Length - 1);
		Assert.Contains("putNow (inactive)", Server.Shown(output, Row + "3"));
		// Place 1 is shown with no children once the accessory is picked up.
		Assert.Equal("accessoryPlace1", Server.Shown(output, "homeMain/accessoryPlace1"));
	}

	// A player whose tutorial has come as far as the dress-up step: cats answer from there on.
	static string DressStepData()
	{
		// This relies on the enum's declaration order. Every step before MENU_TO_DRESSUP is marked
		// 1, and that step and later ones stay unset.
		string[] steps = Enum.GetNames(typeof(TutorialState)).TakeWhile(s => s != "MENU_TO_DRESSUP").ToArray();
		return Server.DataDir(steps.Select(s => ("tutorial_" + s, (object)1)).ToArray());
	}

	[Fact]
	public void GiveADressAsksForTheCatAndYesOpensTheDressUp()
	{
		const string dialog = "confirmPresentDressDialog(Clone)";
		// A cat tap before the dress button and the tap after No both leave no dialog, which gives
		// the two "no active object" lines. The third tap's Yes opens the dress-up scene.
		string output = server.Play(DressStepData(), [.. Home, "tap cat(Clone)/picParent", "wait 5", "show " + dialog, "tap homeMenu(Clone)/buttonDress", "wait 60", "tap cat(Clone)/picParent", "wait 5",
			"show " + dialog, "tap " + dialog + "/buttonNo", "wait 5", "show " + dialog, "tap cat(Clone)/picParent", "wait 5", "tap " + dialog + "/buttonYes", "wait 120", "scene"]);
		Assert.Equal(2, output.Split("no active object " + dialog + "\n").Length - 1);
		string shown = Server.Shown(output, dialog, "buttonDress");
		Assert.Contains("dressNameLabel \"ゆかた\"", shown);
		Assert.Contains("catNameLabel \"ミケ\"", shown);
		Assert.Equal(1, output.Split("DBAccessor send : DressUp/init").Length - 1);
		Assert.Contains("scene dressUp", output);
		Assert.Contains("RegisterNoCache:live2d_001_001/model", output);
	}

	[Fact]
	public void TheDressedCatIsStrokedToALevelUp()
	{
		// two house cats, the first one stroke short of love level 2; two dresses, the first offered being 2
		using (Server own = new Server(edit: d => {
			d["template"]["cats"][0]["love_exp"] = 25;
			// Taking cat 2 off its place leaves two house cats.
			d["template"]["cats"][2]["place_id"] = 0;
			// The first dress offered is 2, which is why model live2d_001_002 is loaded.
			d["template"]["dresses_owned"] = new JsonArray(2, 1);
		}))
		{
			const string part = "live2DCat(Clone)/Live2DModel/hit_2/";
			string data = DressStepData();
			// The 90 swipe on the face is the stroke that sends superNadenade once and reaches
			// level 2. The later head tap only changes the speech label.
			string output = own.Play(data, [.. Home, "tap homeMenu(Clone)/buttonDress", "wait 60", "tap cat(Clone)/picParent", "wait 5", "tap confirmPresentDressDialog(Clone)/buttonYes", "wait 120",
				"swipe " + part + "face 90", "show loveStatus(Clone)", "show Panel", "show voiceReleaseEffect(Clone)", "tap " + part + "head", "show Panel", "tap dressUpMain/buttonHome", "wait 60", "scene"]);
			Assert.Contains("RegisterNoCache:live2d_001_002/model", output);
			Assert.Equal(1, output.Split("DBAccessor send : Home/superNadenade").Length - 1);
			Assert.Contains("[sound] play 06_cat_grow", output);
			Assert.Contains("lvLabel \"2\"", Server.Shown(output, "loveStatus(Clone)"));
			string panel = Server.Shown(output, "Panel");
			Assert.Contains("Label \"なつき+10\"", panel);
			Assert.Contains("label \"だめ\"", panel);
			Assert.Equal("voiceReleaseEffect(Clone)", Server.Shown(output, "voiceReleaseEffect(Clone)"));
			Assert.Contains("label \"もっとなでてにゃ\"", Server.Shown(output, "Panel", "> tap " + part + "head"));
			Assert.Contains("scene home", output);
		}
	}
}
