// Stand-in for NGUI: tweens that run over game time (Time.deltaTime) after their delay and run onFinished when done.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mStartTime = 0f;
	float mFactor = 0f;

	protected virtual void Update ()
	{
		float time = Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (mFactor < 1f)
		{
			OnUpdate(mFactor, false);
			return;
		}
		// Once: settle on the end value, stop, then tell the listeners.
		mFactor = 1f;
		OnUpdate(1f, true);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void OnUpdate (float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}
