/*
 * Implements a popup that records the user's chosen accessory sort order in a static field,
 * invokes an optional callback and then destroys itself. Since m_SortType is static, the choice
 * outlives the menu and is shared by every instance.
 */
using UnityEngine;

public class AccessorySortMenu : MonoBehaviour {

	/// <summary>
	/// Starts as CREATE_DESC, and none of the handlers here set NONE or NOW_SETTING.
	/// </summary>
	public static AccessorySortButton.SORT_KEY m_SortType = AccessorySortButton.SORT_KEY.CREATE_DESC;
	public System.Action m_callbackAction;

    public static GameObject Instantiate(GameObject prefab, Transform parent, System.Action callback)
    {
		GameObject menuObj = Instantiate(prefab) as GameObject;
		menuObj.transform.parent = parent;
		// Places the menu at a fixed offset under the parent, and the scale copied from the prefab
		// is set after parenting.
		menuObj.transform.localPosition = new Vector3(470f, 0.0f, -5.0f);
		menuObj.transform.localScale = prefab.transform.localScale;

		AccessorySortMenu menu = menuObj.GetComponent<AccessorySortMenu> ();
		if (menu != null){
			menu.m_callbackAction = callback;
		}

		return menuObj;
    }

	public void onSortByCreateDesc()
	{
		m_SortType = AccessorySortButton.SORT_KEY.CREATE_DESC;
		// Every handler sets m_SortType before exeFinish runs, so the callback sees the new key.
		exeFinish ();
	}

	public void onSortByCreateAsc()
	{
		m_SortType = AccessorySortButton.SORT_KEY.CREATE_ASC;
		exeFinish ();
	}

	public void onSortByRarityDesc()
	{
		m_SortType = AccessorySortButton.SORT_KEY.RARITY_DESC;
		exeFinish ();
	}

	public void onSortByRarityAsc()
	{
		m_SortType = AccessorySortButton.SORT_KEY.RARITY_ASC;
		exeFinish ();
	}

	public void onSortByAccessoryId()
	{
		m_SortType = AccessorySortButton.SORT_KEY.ID_ASC;
		exeFinish ();
	}

	public void exeFinish()
	{
		if (m_callbackAction != null) {
			// The callback runs before the menu object is destroyed.
			m_callbackAction ();		
		}
		DestroyObject (gameObject);
	}
}
