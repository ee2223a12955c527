/*
 * Opens the shop list as a window inside the current scene instead of changing scenes. Picking an
 * item runs the buy-or-exchange flow. A finished purchase or the close button destroys the window
 * and then calls the matching callback. ShopData.shopInit must run first, because the mode comes
 * from its shopSceneMode.
 */
using UnityEngine;

public class InstantShop : MonoBehaviour {
	ShopDB.DATA_SHOP targetDataShop;

	/// <param name="ItemShopWindowPrefab">Item shop window prefab.</param>
	/// <param name="cancelCallback">Cancel callback.</param>
	/// <param name="buyCallback">Buy callback.</param>
	/// <param name="priority">Priority.</param>
	public void OpenShopWindow (GameObject ItemShopWindowPrefab, VoidCallback cancelCallback, VoidCallback buyCallback, int priority = 10) {
		// ショップと同じ一覧・決済をその場のウィンドウで開く（一覧はShopData.shopInitで読み込み済み）
		GameObject window = Instantiate(ItemShopWindowPrefab) as GameObject;
		window.transform.SetParent(transform, false);
		// The priority becomes the panel depth, so the window draws above panels with a lower
		// depth; the default is 10.
		window.GetComponent<UIPanel>().depth = priority;
		ShopUISwitcher switcher = window.GetComponent<ShopUISwitcher>();
		// The scene handed to the purchase flow is an active SceneBase located by
		// FindObjectOfType.
		switcher.OnClickScrollItemEvent += (data) => ShopMain.BuyOrExchange(FindObjectOfType(typeof(SceneBase)) as SceneBase, data, () => { Destroy(window); buyCallback(); });
		window.transform.FindDeepChild("buttonClose").GetComponent<SimpleButton>().onClickEvent.AddListener(() => { Destroy(window); cancelCallback(); });
		switcher.Activate(LoadDataBase<ShopData>.Instance.shopSceneMode);
	}
}
