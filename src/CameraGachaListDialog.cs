using UnityEngine;
using System;

/// <summary>
/// A dialog that lists the cats for a camera gacha colour and rank. Popup creates it and asks the
/// CameraGachaListData store to load that list, then fills the scroll view once the load calls
/// back. Owners can subscribe to OnDestroyEvent to learn when the dialog goes away.
/// </summary>
public class CameraGachaListDialog : MonoBehaviour
{
	public GameObject scrollItemPrefab;

	public void OnDestroy()
	{
		if (OnDestroyEvent != null) {
			OnDestroyEvent ();
		}
	}

	public event Action OnDestroyEvent;

	/// <summary>
	/// Old items are cleared first, so repeated reloads don't stack rows. Each row's icon starts
	/// empty and is filled when the reward sprite for that cat id has loaded.
	/// </summary>
	public void ReloadList()
	{
		//----------------------------
		//猫リストスクロールリスト処理
		//----------------------------
		ScrollListView scrollListView = transform.FindDeepChild("scrollItemView").GetComponent<ScrollListView>();

		scrollListView.DestroyScrollItems();

		var catDataLs = LoadDataBase<CameraGachaListData>.Instance.catDataList;
		foreach (CAMERA_GACHA_LIST_ITEM_DATA d in catDataLs)
		{
			GameObject newScrollItem = Instantiate(scrollItemPrefab) as GameObject;
			var iconSprite = newScrollItem.transform.FindDeepChild("icon").GetComponent<UI2DSprite>();
			iconSprite.sprite2D = null;
			Util.getRewardSprite((loadSprite) =>{
				iconSprite.nextSprite = loadSprite;
			} , (int)GiftData.GiftType.CAT, d.cat_data.cat_id, "s");

			newScrollItem.transform.FindDeepChild("nameLabel").GetComponent<UILabel>().text = d.cat_data.name;

			scrollListView.AddScrollItem(newScrollItem);
		}
		scrollListView.Reload();
	}

	/// <summary>
	/// The callback tests newObject because the dialog may have been destroyed before the data
	/// arrives, and Unity's overloaded null test is true for a destroyed object.
	/// </summary>
	public static CameraGachaListDialog Popup(GameObject dialogPrefab, int color, int rank)
	{
		GameObject newObject = Instantiate(dialogPrefab) as GameObject;
		var dialog = newObject.GetComponent<CameraGachaListDialog>();
		LoadDataBase<CameraGachaListData>.Instance.initCameraGachaList(color, rank, () => {
			if (newObject != null)
			{
				dialog.ReloadList();
			}
		}, false, true);

		return dialog;
	}
}
