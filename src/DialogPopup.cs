/*
 * Builds confirmation dialogs from a prefab. open instantiates the prefab, fills the title and
 * message labels and wires the buttons through setButtons, and every button press destroys the
 * instance before running its callback. popup wraps open for plain callbacks and tracks the static
 * isClose flag, which is set to false on opening and to true when either answer is chosen.
 */
using UnityEngine;

/// <summary>
/// 確認ダイアログ
/// プレハブの子 "title" "message"(UILabel)、"buttonYes" "buttonNo" "buttonOK"(SimpleButton) を使う
/// </summary>
public class DialogPopup : MonoBehaviour
{
	/// <summary>
	/// ボタンの種類
	/// </summary>
	public enum Type
	{
		YES_NO,		// はい / いいえ
		OK,			// OKのみ
		IIE_HAI,	// いいえ / はい
	}

	/// <summary>
	/// 最後に開いたダイアログが閉じたかどうか
	/// </summary>
	public static bool isClose = true;

	/// <summary>
	/// ダイアログを表示する
	/// </summary>
	public static void popup(GameObject prefab, string message, string title = null, VoidCallback yesCallback = null, VoidCallback noCallback = null, Type type = Type.YES_NO)
	{
		// A second popup opened before the first one closes sets this to false again, and the
		// first one closing then sets it to true for both.
		isClose = false;

		DialogPopup dialog = open<DialogPopup>(prefab, title, message, type, (d) => close(yesCallback), (d) => close(noCallback));
		// A null title hides the label instead of showing it empty.
		dialog.transform.FindDeepChild("title").gameObject.SetActive(title != null);
	}

	/// <summary>
	/// プレハブからT付きのダイアログを作ってタイトルとメッセージを入れ、ボタンを並べる
	/// はい（OK）/いいえ が押されたら作ったダイアログを渡して agree / degree（nullなら何もしない）を呼ぶ
	/// </summary>
	public static T open<T>(GameObject prefab, string title, string message, Type type, System.Action<T> agree, System.Action<T> degree = null) where T : Component
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		T dialog = obj.GetComponent<T>();

		dialog.transform.FindDeepChild("title").GetComponent<UILabel>().text = title;
		dialog.transform.FindDeepChild("message").GetComponent<UILabel>().text = message;

		// Without a degree callback the No button still destroys the dialog but calls nothing.
		setButtons(obj, type, () => agree(dialog), degree == null ? null : () => degree(dialog));
		return dialog;
	}

	/// <summary>
	/// ダイアログのボタンを種類に合わせて並べ、押されたらダイアログを閉じてyes/no(nullなら何もしない)を呼ぶ
	/// OKのみの場合はOKボタンが「はい」になる
	/// </summary>
	private static void setButtons(GameObject dialog, Type type, System.Action yes, System.Action no)
	{
		SimpleButton yesButton = dialog.transform.FindDeepChild("buttonYes").GetComponent<SimpleButton>();
		SimpleButton noButton = dialog.transform.FindDeepChild("buttonNo").GetComponent<SimpleButton>();
		SimpleButton okButton = dialog.transform.FindDeepChild("buttonOK").GetComponent<SimpleButton>();

		// The OK type shows only the OK button, which runs the yes action; the other types show
		// Yes and No.
		yesButton.gameObject.SetActive(type != Type.OK);
		noButton.gameObject.SetActive(type != Type.OK);
		okButton.gameObject.SetActive(type == Type.OK);

		// いいえ/はい はボタンの左右を入れ替える
		if (type == Type.IIE_HAI)
		{
			// Only the positions are swapped, so Yes still runs agree wherever it appears.
			Vector3 yesPosition = yesButton.transform.localPosition;
			yesButton.transform.localPosition = noButton.transform.localPosition;
			noButton.transform.localPosition = yesPosition;
		}

		yesButton.onClickEvent.AddListener(() => answer(dialog, yes));
		okButton.onClickEvent.AddListener(() => answer(dialog, yes));
		noButton.onClickEvent.AddListener(() => answer(dialog, no));
	}

	private static void answer(GameObject dialog, System.Action callback)
	{
		// Unity defers Destroy to the end of the frame, so the callback can still use the dialog
		// it was handed.
		Destroy(dialog);
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// 閉じた印を付けてからコールバックを実行する
	/// </summary>
	private static void close(VoidCallback callback)
	{
		isClose = true;

		if (callback != null)
		{
			callback();
		}
	}
}
