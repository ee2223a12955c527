/*
 * Tests the option window's volumes and the BGM player's fades and clip changes on a scene change,
 * plus the help page. Play starts each run from the title screen on the shared server. Bgm reads
 * every printed BGM state, so a test can assert the whole sequence of clip and volume pairs in
 * order.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class OptionTests : IClassFixture<SharedServer>
{
	readonly Server server;
	public OptionTests(SharedServer shared) { server = shared.Server; }

	string Play(params string[] commands) { return server.Play(null, ["wait 60", "tap titleMain/buttonStart", .. commands]); }

	// The BGM player's clip and volume printed by each "show BGMPlayer", in order.
	static (string clip, float volume)[] Bgm(string output)
	{
		// InvariantCulture makes "0.5" parse the same under any locale. Only lines with "playing"
		// count, so a show of a stopped player adds no entry.
		return Regex.Matches(output, @"BGMPlayer audio=(\S+) vol ([\d.]+) playing")
			.Select(m => (m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToArray();
	}

	[Fact]
	public void VolumesAreKeptAndTheBgmChangesAtOnce()
	{
		string output = Play("wait 120", "tap homeUI/ButtonOption", "wait 2", "type option(Clone)/bgmSlider 0.4", "show BGMPlayer",
			"type option(Clone)/seSlider 0.5", "tap option(Clone)/buttonSeTest", "type option(Clone)/voiceSlider 0.5", "tap option(Clone)/buttonVoiceTest",
			"tap option(Clone)/ButtonOptionCheckBox", "show option(Clone)/ButtonOptionCheckBox", "tap option(Clone)/ButtonOptionClose",
			"tap homeUI/ButtonOption", "wait 2", "show option(Clone)/bgmSlider", "tap option(Clone)/ButtonOptionClose", "prefs");
		// Single also checks that only one BGM show ran. 0.2 is half the slider's 0.4, and the
		// fade test sees the unchanged home BGM at 0.5.
		Assert.Equal(("02_bgm_home", 0.2f), Bgm(output).Single());
		Assert.Contains("[sound] play 02_button_short vol 0.25", output);
		Assert.Contains("[sound] play 003_001 vol 0.3", output);
		// The checkbox tap turns "on" inactive and "off" active.
		Assert.Matches(@"on \(inactive\)\s+off\s", output);
		// Reopened, the sliders show the stored values, which closing stores again
		Assert.Contains("bgmSlider value=0.4", output);
		// The stored prefs are whole percentages, so slider values of 0.4 and 0.5 become 40 and
		// 50.
		Assert.Contains("\"bgmVolume\":40,\"seVolume\":50,\"voiceVolume\":50", output.Substring(output.LastIndexOf("> prefs")));
	}

	[Fact]
	public void TheBgmFadesInAndChangesWithAFadeOnASceneChange()
	{
		// The five shows capture the fade-in, full volume, the home BGM fading out after the album
		// tap, the story BGM starting, and the story BGM at full volume.
		string output = Play("wait 5", "show BGMPlayer", "wait 120", "show BGMPlayer", "tap homeUI/ButtonAlbum", "wait 5", "show BGMPlayer", "wait 14", "show BGMPlayer", "wait 60", "show BGMPlayer", "scene");
		(string clip, float volume)[] bgm = Bgm(output);
		Assert.Equal(5, bgm.Length);
		Assert.True(bgm[0].clip == "02_bgm_home" && bgm[0].volume > 0f && bgm[0].volume < 0.5f);
		Assert.Equal(("02_bgm_home", 0.5f), bgm[1]);
		Assert.True(bgm[2].clip == "02_bgm_home" && bgm[2].volume > 0f && bgm[2].volume < 0.5f);
		// Only an upper bound is checked, because the new clip may still be at zero this early in
		// its fade.
		Assert.True(bgm[3].clip == "08_bgm_story_A" && bgm[3].volume < 0.5f);
		Assert.Equal(("08_bgm_story_A", 0.5f), bgm[4]);
		Assert.Contains("scene album", output);
	}

	[Fact]
	public void TheHelpPageOpensAndItsCloseRemovesTheWindow()
	{
		string output = Play("wait 20", "tap homeUI/ButtonHelp", "wait 2", "show Panel/help(Clone)", "send uniWebViewer(Clone) WebViewDone", "wait 60", "show Panel/help(Clone)");
		Assert.Contains("[webview] show http://member.example/?page_id=6", output);
		Assert.Contains("uniWebViewerWindow(Clone)", output);
		// The output is cut at the send so that the hide, close and removal are checked as results
		// of WebViewDone.
		string closed = output.Substring(output.IndexOf("> send"));
		Assert.Contains("[webview] hide http://member.example/?page_id=6", closed);
		Assert.Contains("[webview] close http://member.example/?page_id=6", closed);
		Assert.Contains("no active object Panel/help(Clone)", closed);
		Assert.DoesNotContain("[error]", output);
	}
}
