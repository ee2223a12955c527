// The start: the shop scene (exchange and real-money shop). Uses the list helpers of SceneLists.cs.
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Register calls this partial method; without this body C# would drop the call and the "shop"
	/// scene would never be registered.
	/// </summary>
	static partial void RegisterShop()
	{
		EngineHost.RegisterScene("shop", ShopScene);
	}

	static void ShopScene()
	{
		ShopMain main = SceneMain<ShopMain>("shopMain");
		main.bellLabel = Label(main.gameObject, "bellLabel");
		main.goldBellLabel = Label(main.gameObject, "goldBellLabel");

		// The switcher gets a root object of its own instead of sitting under shopMain, and the
		// mode buttons, the titles and the link buttons below hang off that root.
		GameObject root = new GameObject("shopUISwitcher");
		ShopUISwitcher switcher = root.AddComponent<ShopUISwitcher>();
		main.shopUISwitcher = switcher;
		switcher.tutorialPrefab = TutorialPrefab();

		GameObject fade = EngineHost.Prefab("fade");
		fade.AddComponent<UIWidget>();
		fade.AddComponent<Fade>();
		// Both mode buttons share one fade prefab and call the same main.SwitchMode, so any change
		// to how modes switch goes through that one method.
		foreach (string name in new string[] { "buttonToShop", "buttonToExchange" })
		{
			FadeSwitchButton button = Button<FadeSwitchButton>(root, name);
			button.fadePrefab = fade;
			button.OnSwitchEvent.AddPersistentListener(main.SwitchMode);
		}
		Label(root, "exchangeSceneTitle");
		Label(root, "shopSceneTitle");

		GameObject window = WebViewerWindowPrefab().gameObject;
		// This button sits under a webLinkButtons child, and it opens the same window prefab that
		// ShopSwitcher hands to the shared web link row.
		ButtonOpenUniWebviewDialog link = Button<ButtonOpenUniWebviewDialog>(Child(root, "webLinkButtons"), "buttonShikinKessai");
		link.linkType = ButtonOpenUniWebviewDialog.LinkType.ShikinKessai;
		link.dialogPrefab = window;

		// Tabs: the exchange's cans and food, accessories and dresses, the rest; the shop's real-money rows.
		ShopItemWindow tabs = ShopSwitcher(switcher, window);
		// Each Tab call also adds a SimpleButton child with the tab's name to the tab window,
		// taking the next grid spot, and wraps the payment type in a one-element array, so the
		// exchange tabs get {2} and the shop tab {1}.
		tabs.tabs = new ShopItemWindow.Tab[] {
			Tab(tabs, "tab1", ShopMain.Mode.Exchange, new int[] { 3, 4 }, 2),
			Tab(tabs, "tab2", ShopMain.Mode.Exchange, new int[] { 6, 7 }, 2),
			Tab(tabs, "tab3", ShopMain.Mode.Exchange, new int[] { 1, 2, 5, 8 }, 2),
			Tab(tabs, "tab4", ShopMain.Mode.Shop, new int[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 1),
		};
	}

	// What the shop scene and the camera gacha's instant shop window share: the two row lists, the tab window (returned),
	// the offer button, the row prefabs and the web link row (opening webWindow).
	static ShopItemWindow ShopSwitcher(ShopUISwitcher switcher, GameObject webWindow)
	{
		GameObject root = switcher.gameObject;
		ScrollList(Child(root, "ExchangeScrollItemView"));
		ScrollList(Child(root, "ShopScrollItemView"));
		switcher.ItemWindow = Add<ShopItemWindow>(root, "itemWindow");
		switcher.offerButton = Tappable<ButtonOffer>("buttonOffer").gameObject;
		// Only the plain row gets a priceIcon sprite; both rows come from ShopRow, so both have
		// the name, count and price labels and the item icon.
		switcher.scrollItemPrefab = ShopRow<ShopItem>("shopItem");
		Sprite(switcher.scrollItemPrefab, "priceIcon");
		switcher.purchasedScrollItemPrefab = ShopRow<ShopPurchasedScrollItem>("shopPurchasedScrollItem");
		ButtonOpenUniWebviewDialog link = Tappable<ButtonOpenUniWebviewDialog>("webLinkButton");
		link.linkType = ButtonOpenUniWebviewDialog.LinkType.TokuteiSyouhou;
		link.dialogPrefab = webWindow;
		switcher.webLinkButtonPrefab = link.gameObject;
		return switcher.ItemWindow;
	}

	static ShopItemWindow.Tab Tab(ShopItemWindow window, string name, ShopMain.Mode mode, int[] itemTypes, int paymentType)
	{
		Button<SimpleButton>(window.gameObject, name);
		ShopItemWindow.Tab tab = new ShopItemWindow.Tab();
		tab.name = name;
		tab.mode = mode;
		tab.itemTypes = itemTypes;
		tab.paymentTypes = new int[] { paymentType };
		return tab;
	}

	/// <summary>
	/// The ShopItem constraint means ShopPurchasedScrollItem derives from ShopItem; each row's root
	/// is made by Tappable, so it takes a grid spot and a box collider.
	/// </summary>
	static GameObject ShopRow<T>(string name) where T : ShopItem
	{
		GameObject row = Tappable<T>(name).gameObject;
		Label(row, "nameLabel");
		Label(row, "numLabel");
		Label(row, "priceLabel");
		Sprite(row, "itemIcon");
		return row;
	}
}
