// The start: the camera scenes (camera, cameraGacha, birth) and the prefabs they hand on to each other
// (the naming window crosses into birth). Helpers used only here are prefixed Cam.
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Each name is tied to the method below that builds its scene.
	/// </summary>
	static partial void RegisterCamera()
	{
		EngineHost.RegisterScene("camera", CameraScene);
		EngineHost.RegisterScene("cameraGacha", CameraGachaScene);
		EngineHost.RegisterScene("birth", BirthScene);
		// The birth clip: the white flash at the skip point (3 s), then the cat and its words.
		EngineHost.AddClipEvent("birth", 3f, "displayWhite");
		// This event comes half a second after the flash. Both times lie inside the 4 s length
		// that BirthScene gives the "birth" clip, and that clip's name is the one these events are
		// keyed by.
		EngineHost.AddClipEvent("birth", 3.5f, "displayText");
	}

	// ---- camera ----

	static void CameraScene()
	{
		Camera("Main Camera");
		// One dialog prefab serves as both the scene base's confirm popup and main.dialogPrefab
		// further down.
		GameObject confirm = DialogPrefab();
		new GameObject("sceneBase").AddComponent<SceneBaseExtended>().confirmPopupPrefab = confirm;
		CameraMain main = new GameObject("cameraMain").AddComponent<CameraMain>();
		GameObject cube = new GameObject("cameraTextureCube");
		cube.AddComponent<Renderer>();
		cube.AddComponent<CameraTexture>();
		main.debugCube = new GameObject("debugCube");
		main.debugCube.AddComponent<Renderer>();

		main.sceneTakePhoto = new GameObject("sceneTakePhoto");
		TakePhotoButton shutter = Button<TakePhotoButton>(main.sceneTakePhoto, "takePhotoButton");
		shutter.main = main;
		// The mask is created as a sprite child and switched off at once. While it is inactive, a
		// host command that names it by path cannot find it, because GameObject.Find only returns
		// active objects.
		shutter.maskSprite = Sprite(main.sceneTakePhoto, "maskSprite").gameObject;
		shutter.maskSprite.SetActive(false);
		// buttonHome sits beside the shutter and sends the player home through main.toHome.
		OnClick(Button<SimpleButton>(main.sceneTakePhoto, "buttonHome"), main.toHome);

		// The result panel is stored on main and in a local at the same time. Its labels, buttons
		// and stars below all hang off this one object.
		SceneDetectResult result = main.sceneResult = new GameObject("sceneResult").AddComponent<SceneDetectResult>();
		result.labelColor = Label(result.gameObject, "labelColor");
		result.labelNotice = Label(result.gameObject, "labelNotice");
		result.labelNumToday = Label(result.gameObject, "labelNumToday");
		// The select and close buttons get their clicks from main. The result keeps their
		// GameObjects (selectConfirm, closeConfirm), not the button components.
		SimpleButton select = Button<SimpleButton>(result.gameObject, "selectConfirm");
		OnClick(select, main.onDecideBirth);
		result.selectConfirm = select.gameObject;
		SimpleButton close = Button<SimpleButton>(result.gameObject, "closeConfirm");
		OnClick(close, main.toHome);
		result.closeConfirm = close.gameObject;
		// List and retake go to main's toGachaList and toSceneTakePhoto. The save button instead
		// holds main itself.
		OnClick(Button<SimpleButton>(result.gameObject, "buttonList"), main.toGachaList);
		OnClick(Button<SimpleButton>(result.gameObject, "buttonRetake"), main.toSceneTakePhoto);
		Button<SavePhotoButton>(result.gameObject, "savePhotoButton").main = main;
		main.dialogPrefab = confirm;
		// The UIGrid sits on the same object as Stars. The five star sprites are added in order,
		// so stars[0] is star1 and stars[4] is star5.
		result.stars = Add<Stars>(result.gameObject, "stars");
		result.stars.grid = result.stars.gameObject.AddComponent<UIGrid>();
		result.stars.stars = new System.Collections.Generic.List<GameObject>();
		for (int i = 1; i <= 5; i++) result.stars.stars.Add(Sprite(result.stars.gameObject, "star" + i).gameObject);

		// This naming-window set is separate from the one CameraGachaScene builds with a second
		// CamNameInputPrefab call.
		main.userCatNameInputWindowPrefab = CamNameInputPrefab();
		main.liliyaAnnounceDialogPrefab = LiliyaPrefab();
		// In the gacha list dialog, ScrollList gives scrollItemView a ScrollListView and the
		// bottom-strip grid. The row prefab holds an icon sprite and a nameLabel.
		GameObject list = EngineHost.Prefab("cameraGachaListDialog");
		CameraGachaListDialog dialog = list.AddComponent<CameraGachaListDialog>();
		ScrollList(Child(list, "scrollItemView"));
		dialog.scrollItemPrefab = EngineHost.Prefab("cameraGachaListDialogItem");
		Sprite(dialog.scrollItemPrefab, "icon");
		Label(dialog.scrollItemPrefab, "nameLabel");
		CloseButton(list, "buttonClose");
		main.cameraGachaListPrefab = list;
	}

	// The naming window (UIInput "userCatName"), its confirm window and the result dialog with the cat's icon.
	static GameObject CamNameInputPrefab()
	{
		// The prefabs are built inside out. The result dialog and the confirm window are finished
		// before the input window that points at the confirm window, so every reference is set to
		// a complete prefab.
		GameObject confirm = EngineHost.Prefab("userCatNameInputConfirmWindow");
		UserCatNameInputConfirmWindow c = confirm.AddComponent<UserCatNameInputConfirmWindow>();
		c.userCatName = Label(confirm, "userCatName");
		c.resultWindowPrefab = Dialog<CatIconDialog>("catIconDialog");
		Sprite(c.resultWindowPrefab, "icon");
		// Send goes on to ToWindowSendInputUserCatName, and Back calls Exit on the confirm window.
		OnClick(Button<SimpleButton>(confirm, "buttonSend"), c.ToWindowSendInputUserCatName);
		OnClick(Button<SimpleButton>(confirm, "buttonBack"), c.Exit);

		GameObject window = EngineHost.Prefab("userCatNameInputWindow");
		UserCatNameInputWindow w = window.AddComponent<UserCatNameInputWindow>();
		// The UIInput is a child of its own, so the host's type command can reach it through
		// GetComponentInChildren and set its value.
		w.userCatName = Add<UIInput>(window, "userCatName");
		w.dialogPopupPrefab = LiliyaPrefab();
		w.confirmPopupPrefab = confirm;
		// Decide runs the name check, and close runs ClosePopup.
		OnClick(Button<SimpleButton>(window, "buttonDecide"), w.ToWindowCheckInputUserCatName);
		OnClick(Button<SimpleButton>(window, "buttonClose"), w.ClosePopup);
		return window;
	}

	// ---- cameraGacha ----

	static void CameraGachaScene()
	{
		Camera("Main Camera");
		CameraGachaMain main = new GameObject("cameraGachaMain").AddComponent<CameraGachaMain>();
		// This dialog prefab is used again below, as the one-draw button's popupWindow and as the
		// SR button's dialogPrefab.
		main.confirmPopupPrefab = DialogPrefab();

		GameObject draw = main.cameraGachaPrefab = EngineHost.Prefab("cameraGacha");
		ButtonCameraGachaOne one = Button<ButtonCameraGachaOne>(draw, "ButtonCameraGachaOne");
		one.popupWindow = main.confirmPopupPrefab;
		// The one-draw mask starts inactive, like the shutter mask in the camera scene.
		one.maskObj = Sprite(draw, "mask").gameObject;
		one.maskObj.SetActive(false);
		Button<ButtonCameraGachaSR>(draw, "ButtonCameraGachaSR").dialogPrefab = main.confirmPopupPrefab;
		// One list prefab is shared by the Rare and SR list buttons.
		GameObject list = CamGachaListPrefab();
		Button<ButtonCameraGachaList_Rare>(draw, "ButtonCameraGachaList_Rare").listPrefab = list;
		Button<ButtonCameraGachaList_SR>(draw, "ButtonCameraGachaList_SR").listPrefab = list;
		// The Self, Home and Deck buttons get no fields here.
		Button<ButtonCameraGachaSelf>(draw, "ButtonCameraGachaSelf");
		Button<ButtonCameraGachaHome>(draw, "ButtonCameraGachaHome");
		Button<ButtonCameraGachaDeck>(draw, "ButtonCameraGachaDeck");

		// The four labels are set on the prefab's own CameraGachaLabel before main takes the
		// GameObject.
		CameraGachaLabel label = EngineHost.Prefab("cameraGachaLabel").AddComponent<CameraGachaLabel>();
		label.rareOneTitle = Label(label.gameObject, "rareOneTitle");
		label.rareMultiTitle = Label(label.gameObject, "rareMultiTitle");
		label.SRTicketNum = Label(label.gameObject, "SRTicketNum");
		label.fishNum = Label(label.gameObject, "fishNum");
		main.cameraGachaLabelPrefab = label.gameObject;

		GameObject shop = main.cameraGachaInstantShopPrefab = EngineHost.Prefab("cameraGachaInstantShop");
		// InstantShop and CameraGachaOpenShop sit on the same prefab, and only CameraGachaOpenShop
		// is given the shop window.
		shop.AddComponent<InstantShop>();
		shop.AddComponent<CameraGachaOpenShop>().itemShopWindowPrefab = CamShopWindowPrefab();

		// The banner's collider covers its sprite, as NGUI sizes a widget's collider.
		UrlBanner banner = EngineHost.Prefab("urlBanner").AddComponent<UrlBanner>();
		UI2DSprite bannerSprite = banner.gameObject.AddComponent<UI2DSprite>();
		// The size is copied once, from the sprite's width and height right after the sprite is
		// added. A host tap lands at this box's bounds centre.
		banner.gameObject.AddComponent<BoxCollider>().size = new Vector3(bannerSprite.width, bannerSprite.height, 1f);
		NoticeMain notice = EngineHost.Prefab("notice").AddComponent<NoticeMain>();
		// The notice prefab gets a web viewer window of its own and is handed to the banner, which
		// main holds as bannerPrefab.
		notice.uniWebViewerWindowPrefab = WebViewerWindowPrefab();
		banner.noticePrefab = notice.gameObject;
		main.bannerPrefab = banner.gameObject;
		// The banner manager is a separate prefab that carries only UrlBannerManager.
		main.bannerManagerPrefab = EngineHost.Prefab("urlBannerManager");
		main.bannerManagerPrefab.AddComponent<UrlBannerManager>();

		CameraGachaController controller = new GameObject("CameraGachaController").AddComponent<CameraGachaController>();
		// The controller gets main, plus its own naming-window set from a new CamNameInputPrefab
		// call.
		controller.m_CameraGachaMain = main;
		controller.userCatNameInputWindowPrefab = CamNameInputPrefab();
	}

	// The instant shop's window: the shop's switcher (rows as in SceneShop.cs) in a panel with a close button, one shop tab.
	static GameObject CamShopWindowPrefab()
	{
		GameObject window = EngineHost.Prefab("itemShopWindow");
		window.AddComponent<UIPanel>();
		ShopUISwitcher switcher = window.AddComponent<ShopUISwitcher>();
		// These five children are only created by name here. The switcher's rows come from
		// ShopSwitcher below.
		foreach (string name in new string[] { "buttonToShop", "exchangeSceneTitle", "buttonToExchange", "webLinkButtons", "shopSceneTitle" }) Child(window, name);
		Button<SimpleButton>(window, "buttonClose");
		ShopItemWindow tabs = ShopSwitcher(switcher, WebViewerWindowPrefab().gameObject);
		// The tabs array holds exactly one tab: "tab1", in ShopMain.Mode.Shop, with the eight ids
		// 1 to 8.
		tabs.tabs = new ShopItemWindow.Tab[] { Tab(tabs, "tab1", ShopMain.Mode.Shop, new int[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 1) };
		return window;
	}

	// The cat line-up: a pool of rows (name, catPic, rarity marks) under "grid" of a clipped scroll view.
	static GameObject CamGachaListPrefab()
	{
		cameraGachaListController list = EngineHost.Prefab("cameraGachaList").AddComponent<cameraGachaListController>();
		// The scroll view gets its UIPanel before its UIScrollView. The list keeps both the view
		// and its "grid" child, as parentObj.
		GameObject view = Child(list.gameObject, "scrollView");
		view.AddComponent<UIPanel>();
		list.scrollView = view.AddComponent<UIScrollView>();
		list.parentObj = Child(view, "grid");
		list.m_TitleObj = Label(list.gameObject, "title").gameObject;
		// Closing runs the list's closeList.
		OnClick(Button<SimpleButton>(list.gameObject, "buttonClose"), list.closeList);
		cameraGachaListItem item = Tappable<cameraGachaListItem>("cameraGachaListItem");
		// Because the row has UIDragScrollView, a host swipe moves the pointer up the screen
		// instead of stroking. For example, a 4-frame swipe reaches 20, 40 and then 60 px above
		// the row.
		item.gameObject.AddComponent<UIDragScrollView>();
		Label(item.gameObject, "name");
		Sprite(item.gameObject, "catPic");
		// Each rarity has its own sprite child (N, R and SR), kept as a separate GameObject on the
		// row.
		item.m_rarityObj_N = Sprite(item.gameObject, "N").gameObject;
		item.m_rarityObj_R = Sprite(item.gameObject, "R").gameObject;
		item.m_rarityObj_SR = Sprite(item.gameObject, "SR").gameObject;
		list.itemDataPrefab = item.gameObject;
		return list.gameObject;
	}

	// ---- birth ----

	static void BirthScene()
	{
		Camera("Main Camera");
		BirthMain main = new GameObject("birthMain").AddComponent<BirthMain>();
		main.confirmPopupPrefab = DialogPrefab();
		// main holds the birth prefab. The Birth component, the clip and the children below all
		// sit on it.
		GameObject prefab = main.birthPrefab = EngineHost.Prefab("birth");
		Birth birth = prefab.AddComponent<Birth>();
		// The clip's name must stay "birth", because RegisterCamera's two clip events are keyed by
		// it. Its 4 s length covers both event times, 3 and 3.5 s.
		prefab.AddComponent<Animation>().clip = new AnimationClip() { name = "birth", length = 4f };
		// buttonNext is only created; no click is wired to it here.
		Button<SimpleButton>(prefab, "buttonNext");
		GameObject effect = Child(prefab, "effect");
		Child(effect, "SparkleCat");
		Child(effect, "SparkleCatSR");
		// Birth holds four separate prefabs: white, spread, words and name. The words and name
		// prefabs each get one label child.
		birth.whitePrefab = EngineHost.Prefab("white");
		birth.spreadPrefab = EngineHost.Prefab("spread");
		birth.wordsLabelPrefab = EngineHost.Prefab("wordsLabel");
		Label(birth.wordsLabelPrefab, "Label");
		birth.nameLabelPrefab = EngineHost.Prefab("nameLabel");
		Label(birth.nameLabelPrefab, "sceneNamelabel");

		// The dropped cat has a SpriteRenderer on its "pic" child and holds the silver and gold
		// prefabs.
		DropCat drop = EngineHost.Prefab("dropCat").AddComponent<DropCat>();
		Child(drop.gameObject, "pic").AddComponent<SpriteRenderer>();
		drop.silverPrefab = EngineHost.Prefab("silver");
		drop.goldPrefab = EngineHost.Prefab("gold");
		birth.dropCatPrefab = drop.gameObject;
		// This is the same Live2D cat builder that the dressUp scene uses.
		birth.catPrefab = Live2DCatPrefab();
	}

	// The Live2D cat (the birth scene's and the dress-up scene's): "Live2DModel" (SimpleModel) with its seven touch
	// colliders per size under hit_1..hit_3, each part at a place of its own on the model.
	static GameObject Live2DCatPrefab()
	{
		GameObject cat = EngineHost.Prefab("live2DCat");
		SimpleModel model = Add<SimpleModel>(cat, "Live2DModel");
		// There is one collider array per size, at index size - 1: lists[0] is hit_1 and lists[2]
		// is hit_3.
		Collider[][] lists = new Collider[3][];
		for (int size = 1; size <= 3; size++)
		{
			GameObject hit = Child(model.gameObject, "hit_" + size);
			// Each hit group starts inactive, so its colliders take no touch until the group is
			// switched on.
			hit.SetActive(false);
			lists[size - 1] = new Collider[7];
			// parts, x and y are parallel by index, so part i sits at (x[i], y[i]). For example,
			// the tail is at (0.8, -0.8) and ear1 at (-0.5, 1.2).
			string[] parts = { "head", "face", "neck", "breast", "ear1", "ear2", "tail" };
			float[] x = { 0f, 0f, 0f, 0f, -0.5f, 0.5f, 0.8f }, y = { 0.8f, 0.4f, 0f, -0.4f, 1.2f, 1.2f, -0.8f };
			// Every size uses the same places and the same 0.3 box. Hit<BoxCollider> returns the
			// box itself, and that box goes into the array.
			for (int i = 0; i < 7; i++) lists[size - 1][i] = Hit<BoxCollider>(hit, parts[i], x[i], y[i], 0.3f);
		}
		model.colliderList1 = lists[0];
		model.colliderList2 = lists[1];
		model.colliderList3 = lists[2];
		model.heartPrefab = HeartPrefab();
		model.loveUpText = LoveUpPrefab();
		// The text window prefab gets its label set and is then held by the model.
		TextWindow text = EngineHost.Prefab("textWindow").AddComponent<TextWindow>();
		text.label = Label(text.gameObject, "label");
		model.textWindow = text.gameObject;
		model.lvUpEffect = EngineHost.Prefab("lvUpEffect");
		model.voiceReleaseEffect = EngineHost.Prefab("voiceReleaseEffect");
		model.nadePointPrefab = NadePointPrefab().gameObject;
		// The love status prefab keeps its level label and the gauge's Transform.
		LoveStatus love = EngineHost.Prefab("loveStatus").AddComponent<LoveStatus>();
		love.lvLabel = Label(love.gameObject, "lvLabel");
		love.gauge = Child(love.gameObject, "gauge").transform;
		model.loveStatusPrefab = love.gameObject;
		return cat;
	}
}
