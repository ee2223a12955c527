/*
 * The instant fish shop of the draw screen. openShop loads the shop rows without leaving the scene
 * and opens them in the item shop window; closing it calls onClose, a purchase calls onReload.
 */
using UnityEngine;

public class CameraGachaOpenShop : MonoBehaviour {
	public GameObject itemShopWindowPrefab;

	public void openShop(VoidCallback onClose, VoidCallback onReload) {
		// ショップ情報をその場で読み込んでから開く
		LoadDataBase<ShopData>.Instance.shopInit(ShopMain.Mode.Shop, () => {
			NowLoading.setVisible(false);
			GetComponent<InstantShop>().OpenShopWindow(itemShopWindowPrefab, onClose, onReload);
		});
	}
}
