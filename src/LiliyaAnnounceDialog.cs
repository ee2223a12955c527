using System;
using UnityEngine;

/// <summary>
/// リーリヤがお知らせするダイアログ
/// プレハブの子 "title" "message"(UILabel)、ポーズ毎の "liliyaSad" "liliyaRight" "liliyaGoro"、
/// ボタンはDialogPopupと同じ "buttonYes" "buttonNo" "buttonOK" を使う
/// </summary>
public class LiliyaAnnounceDialog : MonoBehaviour
{
	/// <summary>
	/// リーリヤのポーズ
	/// </summary>
	public enum LiliyaPose
	{
		Sad,
		Right,
		Goro,
	}

	/// <summary>
	/// はい（OK）を押した時
	/// </summary>
	public event Action OnAgreeEvent;

	/// <summary>
	/// いいえを押した時
	/// </summary>
	public event Action OnDegreeEvent;

	public static LiliyaAnnounceDialog Popup(GameObject prefab, string title, string message, DialogPopup.Type type, LiliyaPose pose)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		LiliyaAnnounceDialog dialog = obj.GetComponent<LiliyaAnnounceDialog>();

		dialog.transform.FindDeepChild("title").GetComponent<UILabel>().text = title;
		dialog.transform.FindDeepChild("message").GetComponent<UILabel>().text = message;

		// 指定されたポーズのリーリヤだけ表示する
		foreach (LiliyaPose i in Enum.GetValues(typeof(LiliyaPose)))
		{
			dialog.transform.FindDeepChild("liliya" + i).gameObject.SetActive(i == pose);
		}

		DialogPopup.setButtons(obj, type, () =>
		{
			if (dialog.OnAgreeEvent != null)
			{
				dialog.OnAgreeEvent();
			}
		}, () =>
		{
			if (dialog.OnDegreeEvent != null)
			{
				dialog.OnDegreeEvent();
			}
		});

		return dialog;
	}
}
