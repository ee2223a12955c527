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
		Assert.Contains(first.Substring(first.IndexOf("\"guid\":"), 42), second);
	}

	// A restarted server still knows the user: Start reaches home with the data left before (a can used).
	[Fact]
	public void RestartedServerKeepsTheUser()
	{
		using (Server own = new Server())
		{
			string data = Directory.CreateTempSubdirectory().FullName;
			own.Play(data, [.. Server.ToHome, "tap cat(Clone)/ButtonUseCan", "tap dialogPopup(Clone)/buttonYes", "wait 5"]);
			own.Restart();
			string output = own.Play(data, [.. Server.ToHome, "scene", "show homeMain/canNum"]);
			Assert.Contains("scene home", output);
			Assert.Contains("canNum \"1\"", output);
		}
	}

	[Fact]
	public void FailedRegistrationShowsTheDialogAndSavesNoGuid()
	{
		using (Server server = new Server(fail: "Index/regist"))
		{
			string output = server.Play(null, "wait 60", "show dialogPopup(Clone)", "prefs");
			Assert.Contains("\"ユーザ登録にしっぱいしたにゃ！\"", output);
			Assert.DoesNotContain("guid", output.Substring(output.IndexOf("> prefs")));
		}
	}
}
