/*
 * Step-by-step tutorial. Each TutorialState is one step, run in the order of the enum; a step is
 * done when PlayerPrefs holds 1 under getPlayerPrefsString(state). A step is reached when every
 * step before it is done, and enabled (to be shown now) while reached and not yet done.
 * Instantiate opens the overlay of a step; a tap closes it, and onEnd runs.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	// オーバーレイ表示中
	public static bool viewingFlg = false;

	private TutorialState _state;
	private VoidCallback _onEnd;

	public static string getPlayerPrefsString(TutorialState state)
	{
		return "tutorial_" + state.ToString();
	}

	private static bool isFinished(TutorialState state)
	{
		return PlayerPrefs.GetInt(getPlayerPrefsString(state), 0) == 1;
	}

	private static void finish(TutorialState state)
	{
		PlayerPrefs.SetInt(getPlayerPrefsString(state), 1);
		PlayerPrefs.Save();
	}

	// その段階まで来ているか(前の段階がすべて終了)
	public static bool getState(TutorialState state)
	{
		for (int i = 0; i < (int)state; i++)
		{
			if (!isFinished((TutorialState)i))
			{
				return false;
			}
		}
		return true;
	}

	// 今その段階を見せるか
	public static bool getEnable(TutorialState state)
	{
		return getState(state) && !isFinished(state);
	}

	public static GameObject Instantiate(GameObject prefab, TutorialState state, VoidCallback onEnd, TutorialCtrlState ctrl = TutorialCtrlState.TUTORIAL_NORMAL)
	{
		GameObject newObject = Object.Instantiate(prefab) as GameObject;
		Tutorial tutorial = newObject.GetComponent<Tutorial>();
		tutorial._state = state;
		tutorial._onEnd = onEnd;
		viewingFlg = true;

		// 一度きりの案内は出した時点で終了
		if (ctrl == TutorialCtrlState.TUTORIAL_SHOT)
		{
			finish(state);
		}
		return newObject;
	}

	void Update()
	{
		if (Util.shotTest())
		{
			finish(_state);
			Destroy(gameObject);
			if (_onEnd != null)
			{
				_onEnd();
			}
		}
	}

	void OnDestroy()
	{
		viewingFlg = false;
	}
}
