using UnityEngine;

public class InstantShop : MonoBehaviour {
	ShopDB.DATA_SHOP targetDataShop;

	/// <param name="ItemShopWindowPrefab">Item shop window prefab.</param>
	/// <param name="cancelCallback">Cancel callback.</param>
	/// <param name="buyCallback">Buy callback.</param>
	/// <param name="priority">Priority.</param>
	public void OpenShopWindow (GameObject ItemShopWindowPrefab, VoidCallback cancelCallback, VoidCallback buyCallback, int priority = 10) {
		Debug.LogError("not implement.");
	}
}
