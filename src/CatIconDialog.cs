/*
 * Result dialog with a cat's icon (reward sprite of type 9, the cat), a title and a message, with
 * the buttons of DialogPopup. OK (or Yes) raises OnAgreeEvent; any answer closes the dialog.
 */
using UnityEngine;

public class CatIconDialog : MonoBehaviour
{
	public event System.Action OnAgreeEvent;

	public static CatIconDialog Popup(GameObject prefab, int catId, string title, string message, DialogPopup.Type type)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		CatIconDialog dialog = obj.GetComponent<CatIconDialog>();

		UI2DSprite icon = dialog.transform.FindDeepChild("icon").GetComponent<UI2DSprite>();
		icon.sprite2D = null;
		Util.getRewardSprite((loadSprite) => {
			icon.nextSprite = loadSprite;
		}, (int)GiftData.GiftType.CAT, catId, "m");

		dialog.transform.FindDeepChild("title").GetComponent<UILabel>().text = title;
		dialog.transform.FindDeepChild("message").GetComponent<UILabel>().text = message;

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
