/*
 * Fades the screen-covering widget on the same object by animating its alpha in a coroutine over a
 * given time, then calls the optional completion callback.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 画面を覆うフェード
/// 同じオブジェクトのUIWidget(画面を覆う黒いスプライト)のアルファを動かす
/// </summary>
public class Fade : MonoBehaviour
{
	/// <summary>
	/// 画面を覆っていく（透明→不透明）
	/// </summary>
	public void FadeOut(float time, Action onComplete)
	{
		StartCoroutine(FadeAlpha(0f, 1f, time, onComplete));
	}

	/// <summary>
	/// 画面を見せていく（不透明→透明）
	/// </summary>
	public void FadeIn(float time, Action onComplete)
	{
		StartCoroutine(FadeAlpha(1f, 0f, time, onComplete));
	}

	private IEnumerator FadeAlpha(float from, float to, float time, Action onComplete)
	{
		UIWidget widget = GetComponent<UIWidget>();
		float elapsed = 0f;

		// With time 0.5, the alpha is halfway at elapsed 0.25; a time of zero or less skips the
		// loop, so the target is set at once and nothing divides by zero.
		while (elapsed < time)
		{
			setAlpha(widget, Mathf.Lerp(from, to, elapsed / time));
			yield return null;
			elapsed += Time.deltaTime;
		}
		setAlpha(widget, to);

		if (onComplete != null)
		{
			onComplete();
		}
	}

	private void setAlpha(UIWidget widget, float alpha)
	{
		Color color = widget.color;
		color.a = alpha;
		widget.color = color;
	}
}
