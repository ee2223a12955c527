/*
 * Runs the shop scene: it opens the list in the mode stored in ShopData, shows the player's bell
 * and gold bell counts, and handles a tapped row. A row with payment type 1 goes through the store
 * purchase and then the server. Other rows are checked against the player's balance and sent as an
 * exchange. After either succeeds, Refresh rebuilds the list in the current mode and rereads the
 * balances.
 */
using UnityEngine;

/// <summary>
/// ショップシーン
/// ShopData.shopSceneMode のモードで開き、行が押されたら交換または課金を行う
/// </summary>
public class ShopMain : SceneBase
{
	/// <summary>
	/// ショップのモード
	/// </summary>
	public enum Mode
	{
		Search,		// 探す（最初のタブは "tab0"）
		Exchange,	// 交換所
		Shop,		// お店（課金）
	}

	public ShopUISwitcher shopUISwitcher;

	/// <summary>
	/// 所持しているにゃんベル・金のにゃんベルの表示
	/// </summary>
	public UILabel bellLabel;
	public UILabel goldBellLabel;

	protected void Start()
	{
		shopUISwitcher.OnClickScrollItemEvent += (data) => BuyOrExchange(this, data, Refresh);
		shopUISwitcher.Activate(LoadDataBase<ShopData>.Instance.shopSceneMode);
		RefreshBalance();

		UtilSound.playVolumeBGM(BGM.BGMConst.BGM_HOME);
	}

	/// <summary>
	/// 交換所とお店を切り替える（FadeSwitchButton.OnSwitchEvent から呼ぶ）
	/// </summary>
	public void SwitchMode()
	{
		ShopData shopData = LoadDataBase<ShopData>.Instance;
		// Toggles only between Exchange and Shop. From Search it goes to Exchange.
		shopData.shopSceneMode = shopData.shopSceneMode == Mode.Exchange ? Mode.Shop : Mode.Exchange;
		shopUISwitcher.Activate(shopData.shopSceneMode);
	}

	/// <summary>
	/// 課金の行なら決済してから購入を、それ以外なら交換をサーバーへ送り、済んだらdoneを呼ぶ
	/// </summary>
	public static void BuyOrExchange(SceneBase scene, ShopDB.DATA_SHOP data, VoidCallback done)
	{
		if (data.payment_type == 1)
		{
			// ItemPurchase runs as a coroutine on the given scene. Its first callback receives the
			// purchase data and signature, and the second hides the loading indicator.
			scene.StartCoroutine(scene.ItemPurchase(data, (json_data, signature) =>
			{
				LoadDataBase<ShopData>.Instance.BuyItem(data, json_data, signature, () =>
				{
					// サーバーに反映できたので送り直しは要らない
					PurchaseRecovery.Clear();
					done();
				});
			}, () => NowLoading.setVisible(false)));
		}
		else
		{
			// 値段ににゃんベル（金のにゃんベルの行ならおさかな）が足りなければ送らずに知らせる
			PlayerStatus status = LoadDataBase<UserData>.Instance.status;
			// Rows priced in gold bells are checked against goldBell, all others against bell. For
			// example, price 100 with bell 80 shows the shortage popup and sends nothing.
			bool fish = data.price_type == (int)GiftData.GiftType.BELL_GOLD;
			if ((fish ? status.goldBell : status.bell) < data.item_price)
			{
				scene.displayPopup((fish ? "おさかな" : "にゃんベル") + "が足りないにゃ！", null, null, null, DialogPopup.Type.OK);
				return;
			}
			// done is handed to ExchangeItem, so the caller's refresh runs only when that call
			// reports back.
			LoadDataBase<ShopData>.Instance.ExchangeItem(data, done);
		}
	}

	/// <summary>
	/// 交換・購入後の一覧と所持数の更新
	/// </summary>
	private void Refresh()
	{
		shopUISwitcher.Activate(LoadDataBase<ShopData>.Instance.shopSceneMode);
		RefreshBalance();
	}

	private void RefreshBalance()
	{
		PlayerStatus status = LoadDataBase<UserData>.Instance.status;
		bellLabel.text = status.bell.ToString();
		goldBellLabel.text = status.goldBell.ToString();
	}
}
