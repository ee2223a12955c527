/*
 * Sends game server requests one at a time from a queue. loadStart pushes a request and starts the
 * sendQueue coroutine only if none is running. That coroutine posts the front request as a form,
 * decodes the JSON reply into dictionaries, lists, longs, doubles, strings and booleans, pops the
 * request and passes a DBResult to its callback. A reply that is not a JSON object leaves the
 * request at the front and asks the player to retry or return to the title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// ゲームサーバーとの通信。リクエストはRequestQueueに積んで1件ずつ送る
/// (POST <サーバーURL>/<controller>/<action>、Hashtableの中身をフォームで送る)
/// </summary>
public class DBAccessor : MonoBehaviour
{
	/// <summary>
	/// 通信完了時のコールバック
	/// </summary>
	public delegate void LoadFinish(DBResult result);

	/// <summary>
	/// リクエストのキュー
	/// </summary>
	private RequestQueue requestQueue = new RequestQueue();

	/// <summary>
	/// 通信中(キューが空になるまでtrue)
	/// </summary>
	public bool nowLoading { get; private set; }

	/// <summary>
	/// 通信開始
	/// </summary>
	/// <param name="retryFlg">通信エラーの時にもう一度送ってよいか(消費する処理はfalse)</param>
	/// <param name="pushFront">キューの先頭に割り込ませるか</param>
	public void loadStart(string action, string controller, Hashtable post, LoadFinish callback, bool retryFlg = true, bool pushFront = false)
	{
		Hashtable request = new Hashtable()
		{
			{"path", controller + "/" + action},
			{"post", post},
			{"callback", callback},
			{"retry", retryFlg},
			{"PUSH_FRONT", pushFront}
		};
		requestQueue.push(request);
		nowLoading = true;

		// The use flag keeps a single coroutine running; a request added while it runs, including
		// one added from a callback, is picked up by the running loop.
		if (!requestQueue.use)
		{
			requestQueue.use = true;
			StartCoroutine(sendQueue());
		}
	}

	private IEnumerator sendQueue()
	{
		while (!requestQueue.empty)
		{
			Hashtable request = requestQueue.front;
			string path = (string)request["path"];

			WWWForm form = new WWWForm();
			foreach (DictionaryEntry field in (Hashtable)request["post"])
			{
				form.AddField(field.Key.ToString(), Convert.ToString(field.Value, CultureInfo.InvariantCulture));
			}
			Debug.Log("DBAccessor send : " + path);
			WWW www = new WWW(Environment.SERVER_URL + "/" + path, form);
			yield return www;

			// JSONで答えが返ればコードに関わらず呼び出し元へ渡す(result_codeは呼び出し元が見る)
			Dictionary<string, object> answer = decode(www.text);
			if (answer == null)
			{
				Debug.LogWarning("DBAccessor error : " + path + " " + www.error);
				// select stays 0 until a dialog button is pressed, then 1 means retry and 2 means
				// give up; a request that may not be retried only offers the way back.
				int select = 0;
				if ((bool)request["retry"])
				{
					GetComponent<SceneBase>().displayPopup("通信に失敗したにゃ\nもう一度ためすにゃ？", "エラー",
					                                       () => { select = 1; }, () => { select = 2; }, DialogPopup.Type.IIE_HAI);
				}
				else
				{
					GetComponent<SceneBase>().displayPopup("通信に失敗したにゃ\nタイトルにもどるにゃ", "エラー",
					                                       () => { select = 2; }, null, DialogPopup.Type.OK);
				}
				while (select == 0)
				{
					yield return null;
				}
				// The request was never popped, so continue sends the same one again.
				if (select == 1)
				{
					// 同じリクエストをもう一度送る
					continue;
				}
				// Giving up clears every queued request, not only the failed one, before the
				// restart.
				requestQueue.reset();
				nowLoading = false;
				SceneBase.restart();
				yield break;
			}

			requestQueue.pop();
			((LoadFinish)request["callback"])(new DBResult(answer));
		}

		requestQueue.use = false;
		nowLoading = false;
	}

	/// <summary>
	/// JSONの答えを Dictionary / List / long / double / string / bool に変換する。JSONオブジェクトでなければnull
	/// </summary>
	private static Dictionary<string, object> decode(string text)
	{
		try
		{
			using (JsonDocument document = JsonDocument.Parse(text))
			{
				// A valid reply whose root is an array or a single value casts to null and is
				// handled like a failed one.
				return toObject(document.RootElement) as Dictionary<string, object>;
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object toObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					dic[property.Name] = toObject(property.Value);
				}
				return dic;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(toObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				// Whole numbers that fit in a long come back as long, such as 42, and others come
				// back as double, such as 2.5 or 1e20; DBResult.getValue converts them later.
				long number;
				if (element.TryGetInt64(out number))
				{
					return number;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
