using System;
using UnityEngine;

/// <summary>
/// リーリヤがアイテムを思い浮かべるダイアログ
/// プレハブの子 "title" "message"(UILabel)、"itemIcon"(UI2DSprite)、
/// ボタンはDialogPopupと同じ "buttonYes" "buttonNo" "buttonOK" を使う
/// </summary>
public class LiliyaImaginedDialog : MonoBehaviour
{
	/// <summary>
	/// はい（OK）を押した時
	/// </summary>
	public event Action OnAgreeEvent;

	public static LiliyaImaginedDialog Popup(GameObject prefab, int rewardType, int itemId, string title, string message, DialogPopup.Type type)
	{
		LiliyaImaginedDialog dialog = DialogPopup.open<LiliyaImaginedDialog>(prefab, title, message, type, (d) => { if (d.OnAgreeEvent != null) d.OnAgreeEvent(); });

		// 思い浮かべているアイテム
		Util.setRewardSprite(dialog.transform.FindDeepChild("itemIcon").GetComponent<UI2DSprite>(), rewardType, itemId, "m");

		return dialog;
	}
}
