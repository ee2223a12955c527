// Stand-in for the AppPartyTrack tracking SDK: reports the start and each payment it is told of.
using UnityEngine;

public class AppPartyTrack {
	public static void Start() { EngineHost.Report("partytrack", "start"); }

	public static void SendPayment(string itemName, int num, string currency, double price) {
		EngineHost.Report("partytrack", "payment " + itemName + " x" + num + " " + price + " " + currency);
	}
}
