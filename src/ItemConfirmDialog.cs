/*
 * Opens a No/Yes dialog through DialogPopup that shows an item icon and an optional count;
 * choosing Yes raises OnYesClickEvent.
 */
using System;
using UnityEngine;

/// <summary>
/// アイテムのアイコンを出して はい/いいえ を確認するダイアログ
/// プレハブの子 "title" "message" "count"(UILabel)、"itemIcon"(UI2DSprite)、"buttonYes" "buttonNo" "buttonOK"
/// </summary>
public class ItemConfirmDialog : MonoBehaviour
{
	/// <summary>
	/// はいを押した時
	/// </summary>
	public event Action OnYesClickEvent;

	public static ItemConfirmDialog Popup(GameObject prefab, int rewardType, int itemId, string title, string message, string countText = "")
	{
		// The handler reads OnYesClickEvent only when Yes is pressed, so subscribers added after
		// Popup returns are still called.
		ItemConfirmDialog dialog = DialogPopup.open<ItemConfirmDialog>(prefab, title, message, DialogPopup.Type.IIE_HAI, (d) => { if (d.OnYesClickEvent != null) d.OnYesClickEvent(); });

		// 個数は指定がある時だけ表示
		Transform count = dialog.transform.FindDeepChild("count");
		// A null or empty countText hides the count label.
		count.gameObject.SetActive(!string.IsNullOrEmpty(countText));
		count.GetComponent<UILabel>().text = countText;

		Util.setRewardSprite(dialog.transform.FindDeepChild("itemIcon").GetComponent<UI2DSprite>(), rewardType, itemId, "s");

		return dialog;
	}
}
