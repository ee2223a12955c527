/*
 * Two-state toggle button: one of the two child objects is shown and isCheck records which. The
 * setter forces a state, while a click flips it and plays a short sound.
 */
using UnityEngine;

public class ButtonOptionCheckBox : ButtonBase {
	public GameObject onButton;
	public GameObject offButton;
	private bool isCheck = true;
	public bool IsCheck {
		set {
			if (value) {
				offButton.SetActive(false);
				onButton.SetActive(true);
				isCheck = true;
			} else {
				offButton.SetActive(true);
				onButton.SetActive(false);
				isCheck = false;
			}
		}
		get {
			return isCheck;
		}
	}

	/// <summary>
	/// Flips the state without going through the setter, so these two branches must stay in step
	/// with the setter's branches.
	/// </summary>
	protected override void exec () {
		UtilSound.playVolumeSE(SEConst.SE_BUTTON_SHORT);
		if (isCheck) {
			offButton.SetActive(true);
			onButton.SetActive(false);
			isCheck = false;
		} else {
			offButton.SetActive(false);
			onButton.SetActive(true);
			isCheck = true;
		}
	}
}
