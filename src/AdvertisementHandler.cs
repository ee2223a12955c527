/*
 * Shows one rewarded Unity Ads video. Show starts a coroutine that checks each frame whether the
 * zone is ready and adds that frame's time to a counter. Once the zone is ready it shows the ad
 * with resultCallback attached, so the ad SDK reports the outcome. If ten seconds pass first, only
 * onError is raised and resultCallback is never called.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Adsの動画広告を1回表示する
/// 準備ができなければonErrorを通知する
/// </summary>
public class AdvertisementHandler : MonoBehaviour
{
	/// <summary>
	/// リワード動画のゾーン
	/// </summary>
	private const string ZONE_ID = "rewardedVideo";

	/// <summary>
	/// 準備を待つ時間（秒）
	/// </summary>
	private const float READY_TIMEOUT = 10f;

	/// <summary>
	/// エラーメッセージの通知
	/// </summary>
	public event Action<string> onError;

	/// <summary>
	/// 広告を表示するオブジェクトを作る
	/// </summary>
	public static AdvertisementHandler NewInstance()
	{
		return new GameObject("AdvertisementHandler").AddComponent<AdvertisementHandler>();
	}

	/// <summary>
	/// 広告を表示し、結果をresultCallbackで返す
	/// </summary>
	public void Show(Action<ShowResult> resultCallback)
	{
		StartCoroutine(ShowWhenReady(resultCallback));
	}

	private IEnumerator ShowWhenReady(Action<ShowResult> resultCallback)
	{
		float waitTime = 0f;
		while (!Advertisement.IsReady(ZONE_ID))
		{
			if (waitTime >= READY_TIMEOUT)
			{
				if (onError != null)
				{
					onError("動画の準備ができなかったのにゃ");
				}
				yield break;
			}
			yield return null;
			waitTime += Time.deltaTime;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = resultCallback;
		Advertisement.Show(ZONE_ID, options);
	}
}
