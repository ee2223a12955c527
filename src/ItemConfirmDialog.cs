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
		GameObject obj = Instantiate(prefab) as GameObject;
		ItemConfirmDialog dialog = obj.GetComponent<ItemConfirmDialog>();

		dialog.transform.FindDeepChild("title").GetComponent<UILabel>().text = title;
		dialog.transform.FindDeepChild("message").GetComponent<UILabel>().text = message;

		// 個数は指定がある時だけ表示
		Transform count = dialog.transform.FindDeepChild("count");
		count.gameObject.SetActive(!string.IsNullOrEmpty(countText));
		count.GetComponent<UILabel>().text = countText;

		UI2DSprite itemIcon = dialog.transform.FindDeepChild("itemIcon").GetComponent<UI2DSprite>();
		Util.getRewardSprite((loadSprite) =>
		{
			itemIcon.nextSprite = loadSprite;
			itemIcon.MakePixelPerfect();
		}, rewardType, itemId, "s");

		DialogPopup.setButtons(obj, DialogPopup.Type.IIE_HAI, () =>
		{
			if (dialog.OnYesClickEvent != null)
			{
				dialog.OnYesClickEvent();
			}
		}, null);

		return dialog;
	}
}
