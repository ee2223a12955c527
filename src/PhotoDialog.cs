/*
 * Dialog that shows a photo with a title and a message, with the buttons of DialogPopup.
 * OK and PREVIEW have one OK button (PREVIEW shows the photo without the message); IIE_HAI asks
 * No/Yes. OK or Yes raises OnAgreeEvent; any answer closes the dialog.
 */
using UnityEngine;

public class PhotoDialog : MonoBehaviour
{
	public enum Type
	{
		OK,
		PREVIEW,
		IIE_HAI,
	}

	public event System.Action OnAgreeEvent;

	public static PhotoDialog Popup(GameObject prefab, Sprite photo, string title, string message, PhotoDialog.Type type)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		PhotoDialog dialog = obj.GetComponent<PhotoDialog>();

		dialog.transform.FindDeepChild("photo").GetComponent<UI2DSprite>().sprite2D = photo;
		dialog.transform.FindDeepChild("title").GetComponent<UILabel>().text = title;
		Transform messageObject = dialog.transform.FindDeepChild("message");
		messageObject.GetComponent<UILabel>().text = message;
		// プレビューは写真だけを見せる
		messageObject.gameObject.SetActive(type != Type.PREVIEW);

		DialogPopup.setButtons(obj, type == Type.IIE_HAI ? DialogPopup.Type.IIE_HAI : DialogPopup.Type.OK, () =>
		{
			if (dialog.OnAgreeEvent != null)
			{
				dialog.OnAgreeEvent();
			}
		}, null);

		return dialog;
	}
}
