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
		GameObject obj = Instantiate(prefab) as GameObject;
		LiliyaImaginedDialog dialog = obj.GetComponent<LiliyaImaginedDialog>();

		dialog.transform.FindDeepChild("title").GetComponent<UILabel>().text = title;
		dialog.transform.FindDeepChild("message").GetComponent<UILabel>().text = message;

		// 思い浮かべているアイテム
		UI2DSprite itemIcon = dialog.transform.FindDeepChild("itemIcon").GetComponent<UI2DSprite>();
		Util.getRewardSprite((loadSprite) =>
		{
			itemIcon.nextSprite = loadSprite;
			itemIcon.MakePixelPerfect();
		}, rewardType, itemId, "m");

		DialogPopup.setButtons(obj, type, () =>
		{
			if (dialog.OnAgreeEvent != null)
			{
				dialog.OnAgreeEvent();
			}
		}, null);

		return dialog;
	}
}
