/*
 * Keeps one persistent GameObject named "Fello" that holds this component and a FelloPush, and
 * forwards local notification scheduling and cancelling to that FelloPush.
 */
using UnityEngine;
using System;

public class FelloPushMain : MonoBehaviour {

	public FelloPush felloPush;

	static private FelloPushMain felloPushMain = null;

	private void Awake ()
	{
		Instance();
	}

	/// <summary>
	/// Looks the object up by name on every call. If it is absent, both components are created on a
	/// new object; otherwise the existing components are read back. Either way the object is marked
	/// to survive scene loads, and Awake calls this so the shared object exists as soon as any
	/// instance wakes.
	/// </summary>
	static public FelloPushMain Instance()
	{
		if( GameObject.Find("Fello") == null ){			
			GameObject felloObject = new GameObject ("Fello");
			
			felloPushMain = felloObject.AddComponent<FelloPushMain>();
			felloPushMain.felloPush = felloObject.AddComponent<FelloPush>();
			
			DontDestroyOnLoad(felloPushMain.gameObject);
		}
		else {
			felloPushMain = GameObject.Find("Fello").GetComponent<FelloPushMain>();
			felloPushMain.felloPush = felloPushMain.GetComponent<FelloPush>();
			DontDestroyOnLoad(felloPushMain.gameObject);
		}
		
		return felloPushMain;
	}

    public void ScheduleLocalNotification(string text, DateTime dateTime, string label)
    {
        felloPush.ScheduleLocalNotification(text, dateTime, label);
    }

    public void CancelLocalNotification(string label)
    {
        felloPush.CancelLocalNotification(label);
    }
}
