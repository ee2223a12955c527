// Stand-in for NGUI: EventDelegate (a callback) and NGUITools.AdjustDepth.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback ();

	Callback mCachedCallback;

	public EventDelegate () { }

	public EventDelegate (Callback call) { mCachedCallback = call; }

	public bool Execute ()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		return false;
	}

	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
		}
	}

	/// <summary>Replaces the whole list with the one callback.</summary>
	public static EventDelegate Set (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	/// <summary>Appends the callback unless the list already holds it.</summary>
	public static EventDelegate Add (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].mCachedCallback == callback) return list[i];
		}
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}

public static class NGUITools
{
	/// <summary>
	/// Adds adjustment to the depth of every panel under go if go is a panel (returns 1),
	/// else to every widget under go (returns 2). Inactive children count too.
	/// </summary>
	public static int AdjustDepth (GameObject go, int adjustment)
	{
		if (go == null) return 0;
		if (go.GetComponent<UIPanel>() != null)
		{
			AdjustPanels(go.transform, adjustment);
			return 1;
		}
		AdjustWidgets(go.transform, adjustment);
		return 2;
	}

	static void AdjustPanels (Transform t, int adjustment)
	{
		UIPanel panel = t.GetComponent<UIPanel>();
		if (panel != null) panel.depth += adjustment;
		foreach (Transform child in t) AdjustPanels(child, adjustment);
	}

	static void AdjustWidgets (Transform t, int adjustment)
	{
		UIWidget widget = t.GetComponent<UIWidget>();
		if (widget != null) widget.depth += adjustment;
		foreach (Transform child in t) AdjustWidgets(child, adjustment);
	}
}
