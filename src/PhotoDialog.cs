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
		PhotoDialog dialog = DialogPopup.open<PhotoDialog>(prefab, title, message, type == Type.IIE_HAI ? DialogPopup.Type.IIE_HAI : DialogPopup.Type.OK,
			(d) => { if (d.OnAgreeEvent != null) d.OnAgreeEvent(); });

		dialog.transform.FindDeepChild("photo").GetComponent<UI2DSprite>().sprite2D = photo;
		// プレビューは写真だけを見せる
		dialog.transform.FindDeepChild("message").gameObject.SetActive(type != Type.PREVIEW);

		return dialog;
	}
}
