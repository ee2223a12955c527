// The start: the shop scene (exchange and real-money shop). Uses the list helpers of SceneLists.cs.
using UnityEngine;

static partial class Scenes
{
	static partial void RegisterShop()
	{
		EngineHost.RegisterScene("shop", ShopScene);
	}

	static void ShopScene()
	{
		ShopMain main = SceneMain<ShopMain>("shopMain");
		main.bellLabel = Label(main.gameObject, "bellLabel");
		main.goldBellLabel = Label(main.gameObject, "goldBellLabel");

		GameObject root = new GameObject("shopUISwitcher");
		ShopUISwitcher switcher = root.AddComponent<ShopUISwitcher>();
		main.shopUISwitcher = switcher;
		switcher.tutorialPrefab = TutorialPrefab();

		GameObject fade = EngineHost.Prefab("fade");
		fade.AddComponent<UIWidget>();
		fade.AddComponent<Fade>();
		foreach (string name in new string[] { "buttonToShop", "buttonToExchange" })
		{
			FadeSwitchButton button = Button<FadeSwitchButton>(root, name);
			button.fadePrefab = fade;
			button.OnSwitchEvent.AddPersistentListener(main.SwitchMode);
		}
		Label(root, "exchangeSceneTitle");
		Label(root, "shopSceneTitle");
		ScrollList(Child(root, "ExchangeScrollItemView"));
		ScrollList(Child(root, "ShopScrollItemView"));

		GameObject webViewer = EngineHost.Prefab("uniWebViewer");
		GameObject window = EngineHost.Prefab("uniWebViewerWindow");
		UniWebViewerWindow windowScript = window.AddComponent<UniWebViewerWindow>();
		windowScript.uniWebViewerPrefab = webViewer.AddComponent<UniWebViewer>();
		OnClick(Button<SimpleButton>(window, "buttonClose"), windowScript.Close);
		ButtonOpenUniWebviewDialog link = Button<ButtonOpenUniWebviewDialog>(Child(root, "webLinkButtons"), "buttonShikinKessai");
		link.linkType = ButtonOpenUniWebviewDialog.LinkType.ShikinKessai;
		link.dialogPrefab = window;
		link = Tappable<ButtonOpenUniWebviewDialog>("webLinkButton");
		link.linkType = ButtonOpenUniWebviewDialog.LinkType.TokuteiSyouhou;
		link.dialogPrefab = window;
		switcher.webLinkButtonPrefab = link.gameObject;

		// Tabs: the exchange's cans and food, accessories and dresses, the rest; the shop's real-money rows.
		ShopItemWindow tabs = Add<ShopItemWindow>(root, "itemWindow");
		tabs.tabs = new ShopItemWindow.Tab[] {
			Tab(tabs, "tab1", ShopMain.Mode.Exchange, new int[] { 3, 4 }, 2),
			Tab(tabs, "tab2", ShopMain.Mode.Exchange, new int[] { 6, 7 }, 2),
			Tab(tabs, "tab3", ShopMain.Mode.Exchange, new int[] { 1, 2, 5, 8 }, 2),
			Tab(tabs, "tab4", ShopMain.Mode.Shop, new int[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 1),
		};
		switcher.ItemWindow = tabs;
		switcher.offerButton = Tappable<ButtonOffer>("buttonOffer").gameObject;

		switcher.scrollItemPrefab = ShopRow<ShopItem>("shopItem");
		Sprite(switcher.scrollItemPrefab, "priceIcon");
		switcher.purchasedScrollItemPrefab = ShopRow<ShopPurchasedScrollItem>("shopPurchasedScrollItem");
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
