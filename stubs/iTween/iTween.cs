// Stand-in for iTween: MoveTo / ScaleTo ease the target's transform over game time (Time.deltaTime, easeOutExpo).
using UnityEngine;

public class iTween : MonoBehaviour
{
	// One component per target; a new tween of a kind replaces the running one of that kind.
	bool moving = false;
	Vector3 moveFrom;
	Vector3 moveTo;
	float moveTime;
	float moveElapsed;

	bool scaling = false;
	Vector3 scaleFrom;
	Vector3 scaleTo;
	float scaleTime;
	float scaleElapsed;

	/// <summary>Moves the world position to position in time seconds.</summary>
	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		iTween tween = Get(target);
		tween.moving = true;
		tween.moveFrom = target.transform.position;
		tween.moveTo = position;
		tween.moveTime = time;
		tween.moveElapsed = 0f;
	}

	/// <summary>Scales the local scale to scale in time seconds.</summary>
	public static void ScaleTo (GameObject target, Vector3 scale, float time)
	{
		iTween tween = Get(target);
		tween.scaling = true;
		tween.scaleFrom = target.transform.localScale;
		tween.scaleTo = scale;
		tween.scaleTime = time;
		tween.scaleElapsed = 0f;
	}

	static iTween Get (GameObject target)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null) tween = target.AddComponent<iTween>();
		tween.enabled = true;
		return tween;
	}

	void Update ()
	{
		float dt = Time.deltaTime;
		if (moving)
		{
			moveElapsed += dt;
			float e = Ease(moveElapsed, moveTime);
			transform.position = moveFrom + (moveTo - moveFrom) * e;
			moving = e < 1f;
		}
		if (scaling)
		{
			scaleElapsed += dt;
			float e = Ease(scaleElapsed, scaleTime);
			transform.localScale = scaleFrom + (scaleTo - scaleFrom) * e;
			scaling = e < 1f;
		}
		if (!moving && !scaling) enabled = false;
	}

	static float Ease (float elapsed, float time)
	{
		if (time <= 0f || elapsed >= time) return 1f;
		return 1f - (float)System.Math.Pow(2.0, -10.0 * elapsed / time);
	}
}
