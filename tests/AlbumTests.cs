/*
 * Drives the photo album through the shared test server. Each test seeds a device's PlayerPrefs
 * with three small one-colour photos, plays a command script, and checks the printed objects, the
 * share report and the prefs dump. ThreePhotos calls DataDir itself, so every test gets its own
 * data directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The photo album (issue 16): photos kept in PlayerPrefs as "w,h,base64 PNG"; share, favourite, delete.
public class AlbumTests : IClassFixture<SharedServer>
{
	readonly Server server;
	public AlbumTests(SharedServer shared) { server = shared.Server; }

	const string Photo = "albumScrollList(Clone)/scrollView/grid#";
	const string Menu = "albumPopupMenu(Clone)";
	static readonly string[] Album = [.. Server.ToHome, "tap homeUI/ButtonAlbum", "wait 60"];
	/// <summary>
	/// Red, green and blue in that order, so photo id i has colour Colours[i]; the share test
	/// relies on id 1 being green.
	/// </summary>
	static readonly byte[][] Colours = { new byte[] { 255, 0, 0 }, new byte[] { 0, 255, 0 }, new byte[] { 0, 0, 255 } };

	// A 4x3 picture of one colour as a PNG.
	static byte[] Png(byte[] rgb)
	{
		MemoryStream png = new MemoryStream();
		// Twelve copies of the three-byte colour flatten to 36 bytes, one RGB triple for each of
		// the 4x3 pixels.
		new StbImageWriteSharp.ImageWriter().WritePng(Enumerable.Repeat(rgb, 12).SelectMany(c => c).ToArray(), 4, 3, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
		return png.ToArray();
	}

	// A device with three photos (ids 0, 1, 2) in its PlayerPrefs.
	static string ThreePhotos()
	{
		// The list key names the ids. Each id gets its own key (TEST_SHOOT_DATA000 for id 0) whose
		// value is "4,3," followed by the base64 PNG.
		return Server.DataDir([("TEST_SHOOT_DATA_LIST", "0,1,2"), .. Colours.Select((c, i) => ("TEST_SHOOT_DATA00" + i, (object)("4,3," + Convert.ToBase64String(Png(c)))))]);
	}

	[Fact]
	public void LoadShowsEachStoredPhotoAndTheCount()
	{
		string output = server.Play(ThreePhotos(), [.. Album, "show albumCounts(Clone)", "show albumScrollList(Clone)"]);
		Assert.Contains("countLabel \"003/100\"", output);
		Assert.Equal(3, Regex.Matches(Server.Shown(output, "albumScrollList(Clone)"), "albumScrollItem").Count);
		// Each stored photo is loaded exactly once.
		Assert.Equal(3, Regex.Matches(output, @"load data\[hit!\]").Count);
	}

	// The preview shows the photo with its title and no message.
	[Fact]
	public void PreviewShowsThePhotoWithoutAMessage()
	{
		string output = server.Play(ThreePhotos(), [.. Album, "tap " + Photo + "1", "wait 30", "tap " + Menu + "/window/buttonPreview", "wait 10", "show photoDialog(Clone)"]);
		string dialog = Server.Shown(output, "photoDialog(Clone)");
		Assert.Contains("title \"撮った写真にゃ\"", dialog);
		Assert.Contains("message (inactive)", dialog);
		Assert.Contains("photo sprite=", dialog);
	}

	[Fact]
	public void ShareWritesThePhotoAsAPng()
	{
		string output = server.Play(ThreePhotos(), [.. Album, "tap " + Photo + "1", "wait 30", "tap " + Menu + "/window/buttonShare", "wait 5"]);
		string path = Regex.Match(output, @"\[share\] .* image=(.+\.png)").Groups[1].Value;
		StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(path), StbImageSharp.ColorComponents.RedGreenBlue);
		Assert.Equal((4, 3), (image.Width, image.Height));
		// Photo 1 was tapped, so all twelve pixels must come back green.
		Assert.Equal(Enumerable.Repeat(Colours[1], 12).SelectMany(c => c), image.Data);
	}

	[Fact]
	public void FavouriteCannotBeDeleted()
	{
		string output = server.Play(ThreePhotos(), [.. Album, "hold " + Photo + "0 100", "wait 30", "show " + Photo + "0", "tap " + Menu + "/buttonClose", "wait 10",
			"tap " + Photo + "0", "wait 30", "tap " + Menu + "/window/buttonDelete", "wait 10", "show photoDialog(Clone)", "prefs"]);
		// The hold marks photo 0 as favourite before the delete is tried.
		Assert.StartsWith("albumScrollItem(Clone)\n  cursor\n  favorite\n", Server.Shown(output, Photo + "0"));
		// Deleting a favourite opens no confirmation, and the list and favourite key stay
		// unchanged.
		Assert.Contains("no active object photoDialog(Clone)", output);
		Assert.Contains("\"TEST_SHOOT_DATA_LIST\":\"0,1,2\"", output);
		Assert.Contains("\"TEST_SHOOT_DATA000_FAVORITE\":1", output);
	}

	[Fact]
	public void DeleteRemovesThePhotoAndLowersTheCount()
	{
		string output = server.Play(ThreePhotos(), [.. Album, "tap " + Photo + "2", "wait 30", "tap " + Menu + "/window/buttonDelete", "wait 10",
			"tap photoDialog(Clone)/buttonYes", "wait 10", "show photoDialog(Clone)/message", "show albumCounts(Clone)", "show albumScrollList(Clone)", "prefs"]);
		Assert.Contains("\"写真を削除したにゃ！\"", output);
		Assert.Contains("countLabel \"002/100\"", Server.Shown(output, "albumCounts(Clone)"));
		Assert.Equal(2, Regex.Matches(Server.Shown(output, "albumScrollList(Clone)"), "albumScrollItem").Count);
		Assert.Contains("\"TEST_SHOOT_DATA_LIST\":\"0,1\"", output);
		// Only the last prefs dump is searched, so output printed before the delete cannot match.
		Assert.DoesNotContain("TEST_SHOOT_DATA002", output.Substring(output.LastIndexOf("> prefs")));
	}
}
