// Stand-in for the FelloPush notification plug-in: keeps the scheduled local notifications by label and reports each schedule and cancel.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FelloPush : MonoBehaviour {
	readonly Dictionary<string, DateTime> scheduled = new Dictionary<string, DateTime>();

	public void ScheduleLocalNotification(string message, DateTime dateTime, string label) {
		scheduled[label] = dateTime;
		EngineHost.Report("fellopush", "schedule " + label + " at " + dateTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + message);
	}

	public void CancelLocalNotification(string label) {
		EngineHost.Report("fellopush", "cancel " + label + (scheduled.Remove(label) ? "" : " (none)"));
	}
}
