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
		LiliyaAnnounceDialog dialog = DialogPopup.open<LiliyaAnnounceDialog>(prefab, title, message, type,
			(d) => { if (d.OnAgreeEvent != null) d.OnAgreeEvent(); }, (d) => { if (d.OnDegreeEvent != null) d.OnDegreeEvent(); });

		// 指定されたポーズのリーリヤだけ表示する
		foreach (LiliyaPose i in Enum.GetValues(typeof(LiliyaPose)))
		{
			dialog.transform.FindDeepChild("liliya" + i).gameObject.SetActive(i == pose);
		}

		return dialog;
	}
}
