/*
 * Checks the first start: a fresh data folder registers and reaches the title, a relaunch with
 * that folder skips registration and keeps the guid, and a server that fails registration shows
 * the dialog and saves no guid.
 */
using System.IO;
using Xunit;

public class StartTests : IClassFixture<SharedServer>
{
	readonly Server server;
	public StartTests(SharedServer shared) { server = shared.Server; }

	[Fact]
	public void FirstStartReachesTheTitleAndRegisters()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		string first = server.Play(data, "wait 60", "scene", "prefs");
		Assert.Contains("DBAccessor send : Index/regist", first);
		Assert.Contains("scene title", first);
		Assert.Contains("\"guid\":", first);

		string second = server.Play(data, "wait 60", "prefs");
		Assert.DoesNotContain("Index/regist", second);
		// The 42 characters from "guid": on in the first prefs must reappear unchanged in the
		// second.
		Assert.Contains(first.Substring(first.IndexOf("\"guid\":"), 42), second);
	}

	[Fact]
	public void FailedRegistrationShowsTheDialogAndSavesNoGuid()
	{
		// Its own failing server shadows the shared one.
		using (Server server = new Server(fail: "Index/regist"))
		{
			string output = server.Play(null, "wait 60", "show dialogPopup(Clone)", "prefs");
			Assert.Contains("\"ユーザ登録にしっぱいしたにゃ！\"", output);
			Assert.DoesNotContain("guid", output.Substring(output.IndexOf("> prefs")));
		}
	}
}
