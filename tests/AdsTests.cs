using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests
{
	static AdsData Ads(int count, int max, params int[] table)
	{
		return new AdsData(new Dictionary<string, object> { { "ads_id", 1L }, { "reward_count", (long)count }, { "max_count", (long)max },
			{ "show_per_table", table.Select(v => (object)(long)v).ToList() }, { "reward_id", 1L }, { "reward_type", 3L } });
	}

	[Fact]
	public void LotShowsUnderTheMaximumByTheTableEntryOfTheNextReward()
	{
		Assert.True(Ads(0, 3, 10000).Lot());
		Assert.False(Ads(0, 3, 0).Lot());
		Assert.False(Ads(3, 3, 10000).Lot());
		// The entry for the next reward (count + 1), the last one when the table is shorter
		Assert.False(Ads(1, 3, 10000, 0).Lot());
		Assert.True(Ads(2, 5, 0, 10000).Lot());
		Assert.False(Ads(2, 5, 10000, 0).Lot());
	}

	// A reward of cans (type 3): the message names it, and the can count shows at once.
	[Fact]
	public void OneRewardRunShowsTheServersMessageAndReachesTheMaximum()
	{
		using (Server server = new Server(edit: data => data["template"]["ads"][0]["max_count"] = 1))
		{
			string dir = Server.DataDir();
			string run = server.Play(dir, [.. Server.ToHome, "tap homeUI/ButtonHomeAdvertisement", "wait 5", "show liliyaImaginedDialog(Clone)/message",
				"tap liliyaImaginedDialog(Clone)/buttonYes", "wait 10", "show liliyaAnnounceDialog(Clone)", "show homeUI", "show homeMain/canNum"]);
			Assert.Contains("猫缶が貰えるにゃ！", run);
			Assert.Contains("[ads] show rewardedVideo", run);
			Assert.Contains("DBAccessor send : Advertisement/receiveReward", run);
			Assert.Contains("title \"猫缶プレゼントにゃ\"", run);
			Assert.Contains("  liliyaRight\n", run.Replace("\r", ""));
			Assert.Contains("message \"猫缶を1個もらったにゃ！\nたいせつにつかってにゃ\"", run.Replace("\r", ""));
			Assert.Contains("ButtonHomeAdvertisement (inactive)", run);
			Assert.Contains("canNum \"3\"", run);

			string next = server.Play(dir, [.. Server.ToHome, "show homeUI", "tap homeUI/ButtonMenuExchange", "wait 60", "show shopMain/goldBellLabel"]);
			Assert.Contains("ads. receive max.", next);
			Assert.Contains("ButtonHomeAdvertisement (inactive)", next);
			Assert.Contains("goldBellLabel \"12\"", next);
		}
	}

	[Fact]
	public void NoahCommitRetriesOnPublisherErrorsBelowTheLimit()
	{
		NoahHandler handler = new GameObject("noah").AddComponent<NoahHandler>();
		int start = EngineHost.Log.Count;
		System.Func<int> commits = () => EngineHost.Log.Skip(start).Count(line => line.StartsWith("[noah] commit"));
		try
		{
			// A publisher error commits again (the stand-in answers success, which resets the count)
			NoahHandler.retryCnt = 3;
			handler.OnCommit("{\"result\":2,\"action_id\":\"a1\"}");
			Assert.Contains("[noah] commit a1", EngineHost.Log.Skip(start));
			Assert.Equal(0, NoahHandler.retryCnt);
			// The fifth attempt is not sent; a network error sends nothing and keeps the count
			NoahHandler.retryCnt = 4;
			handler.OnCommit("{\"result\":2,\"action_id\":\"a1\"}");
			handler.OnCommit("{\"result\":1,\"action_id\":\"a1\"}");
			Assert.Equal(1, commits());
			Assert.Equal(5, NoahHandler.retryCnt);
			// Leaving resets the count; returning reconnects and commits the action
			handler.OnApplicationPause(true);
			handler.OnApplicationPause(false);
			Assert.Equal(2, commits());
			Assert.Contains("[noah] commit " + NoahHandler.action_id, EngineHost.Log.Skip(start));
			Assert.True(NoahManager.Instance.IsOfferClose);
			NoahHandler.retryCnt = 4;
			handler.OnApplicationPause(false);
			Assert.Equal(2, commits());
		}
		finally
		{
			EngineHost.Reset();
			NoahHandler.retryCnt = 0;
			NoahManager.Instance.IsOfferClose = false;
		}
	}
}
