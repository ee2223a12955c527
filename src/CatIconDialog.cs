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
		CatIconDialog dialog = DialogPopup.open<CatIconDialog>(prefab, title, message, type, (d) => { if (d.OnAgreeEvent != null) d.OnAgreeEvent(); });

		UI2DSprite icon = dialog.transform.FindDeepChild("icon").GetComponent<UI2DSprite>();
		icon.sprite2D = null;
		Util.getRewardSprite((loadSprite) => {
			icon.nextSprite = loadSprite;
		}, (int)GiftData.GiftType.CAT, catId, "m");

		return dialog;
	}
}
