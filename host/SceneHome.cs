// The start: the home scene (HomeData.homeInit moves to "home"): HomeMain on "homeMain", its prefabs, the menu buttons.
using System.Reflection;
using UnityEngine;

// Generic helper: the inspector's persistent call with one fixed argument (a number or an object), as a UnityEvent
// entry can hold. Call invokes target.method(argument); a copy made by Instantiate calls its own copy of the target.
class InspectorCall : MonoBehaviour
{
	/// <summary>
	/// The method is looked up on this component's runtime type at each click.
	/// </summary>
	public Component target;
	/// <summary>
	/// This is the method's name. GetMethod(string) finds public methods only.
	/// </summary>
	public string method;
	/// <summary>
	/// This value is passed when the method's first parameter is an int.
	/// </summary>
	public int number;
	/// <summary>
	/// This value is passed for any other first-parameter type, and number is then ignored.
	/// </summary>
	public Object argument;

	public void Call()
	{
		MethodInfo m = target.GetType().GetMethod(method);
		// Only the first parameter's type is checked. NextViewItem receives number (for example -1
		// for buttonLeft), while InstantiateNotify receives argument (the option or help prefab).
		m.Invoke(target, new object[] { m.GetParameters()[0].ParameterType == typeof(int) ? (object)number : argument });
	}
}

static partial class Scenes
{
	/// <summary>
	/// Only the home scene is registered here.
	/// </summary>
	static partial void RegisterHome()
	{
		EngineHost.RegisterScene("home", HomeScene);
	}

	// ---- helpers (home) ----

	// A click with a fixed argument (see InspectorCall).
	static void OnClick(SimpleButton button, Component target, string method, int number, Object argument)
	{
		// The InspectorCall is added to the button's own object, so it is copied along with the
		// button.
		InspectorCall call = button.gameObject.AddComponent<InspectorCall>();
		call.target = target; call.method = method; call.number = number; call.argument = argument;
		// The click is then wired to call.Call through the plain OnClick overload.
		OnClick(button, call.Call);
	}

	// A tappable thing at a given local place (on a cat, a place, a list row), not on the button grid.
	static T Hit<T>(GameObject parent, string name, float x, float y, float size) where T : Component
	{
		// The child is placed in local space and then given a square box of side size and depth 1.
		GameObject go = Child(parent, name);
		go.transform.localPosition = new Vector3(x, y, 0f);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, 1f);
		// When T is BoxCollider, the box itself is returned; otherwise T is added beside it. For
		// example, Hit<CatHome> returns a CatHome, and its box is later reached with
		// GetComponent<BoxCollider>.
		return box as T ?? go.AddComponent<T>();
	}

	// A ScrollListView with its UIScrollView (+UIPanel) and a UIGrid that stacks rows `step` apart downwards from (x, y).
	static ScrollListView HomeScrollList(GameObject parent, string name, float x, float y, float step)
	{
		ScrollListView list = Add<ScrollListView>(parent, name);
		// This sets the world position, not the local one.
		list.transform.position = new Vector3(x, y, 0f);
		UIGrid grid = ScrollView(list.gameObject);
		// Rows are arranged vertically, cellHeight apart. With a step of 0.35, the third row sits
		// 0.7 below the first.
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = step;
		return list;
	}

	// A prefab closed by its own button (the inspector's PrefabDestroyer.DestroyParent on a child button).
	static void CloseButton(GameObject prefab, string name)
	{
		SimpleButton close = Button<SimpleButton>(prefab, name);
		// The PrefabDestroyer goes on the close button itself, and its DestroyParent becomes the
		// click.
		OnClick(close, close.gameObject.AddComponent<PrefabDestroyer>().DestroyParent);
	}

	// ---- home ----

	static void HomeScene()
	{
		spot = 0; // the button grid starts over in each scene (the previous scene's buttons are gone)
		Camera("Main Camera");
		// The background is created with no parent given and gets a SpriteRenderer.
		Add<HomeBg>(null, "HomeBg").gameObject.AddComponent<SpriteRenderer>();

		// Shared dialogs
		GameObject confirm = DialogPrefab();
		// Each shared prefab is built once and handed to several holders below. For example,
		// tutorial goes to the cat, the menu, the dress dialog and ButtonCat.
		GameObject announce = LiliyaPrefab();
		GameObject imagined = ImaginedPrefab();
		GameObject itemConfirm = ItemConfirmPrefab();
		GameObject tutorial = TutorialPrefab();

		HomeMain main = new GameObject("homeMain").AddComponent<HomeMain>();
		main.confirmPopupPrefab = confirm;
		main.canNumLabel = Label(main.gameObject, "canNum");
		main.foodPlaces = new Transform[3];
		main.accessoryPlaces = new Transform[3];
		// Three food places sit at x -2, 0 and 2 on y -3.6, each with an accessory place below it
		// at y -4.3.
		for (int i = 0; i < 3; i++)
		{
			(main.foodPlaces[i] = Child(main.gameObject, "foodPlace" + (i + 1)).transform).position = new Vector3(-2f + 2f * i, -3.6f, 0f);
			(main.accessoryPlaces[i] = Child(main.gameObject, "accessoryPlace" + (i + 1)).transform).position = new Vector3(-2f + 2f * i, -4.3f, 0f);
		}

		// Cat: root / picParent (CatHome, SimpleButton, Animation) / pic (Animator, SpriteRenderer, CatHomeAnimation) / accessoryRoot; root / ButtonUseCan
		GameObject cat = main.catPrefab = EngineHost.Prefab("cat");
		// Hit gives picParent a 0.8 box. Moving the box's centre up 0.4 makes it cover 0 to 0.8
		// above the pivot, and a host tap lands at that centre.
		CatHome catHome = Hit<CatHome>(cat, "picParent", 0f, 0f, 0.8f);
		catHome.GetComponent<BoxCollider>().center = new Vector3(0f, 0.4f, 0f);
		catHome.gameObject.AddComponent<SimpleButton>();
		catHome.gameObject.AddComponent<Animation>();
		GameObject pic = Child(catHome.gameObject, "pic");
		// The Animator is told to play the catHome state of its base layer.
		pic.AddComponent<Animator>().Play("Base Layer.catHome");
		pic.AddComponent<SpriteRenderer>();
		pic.AddComponent<CatHomeAnimation>();
		catHome.accessoryRoot = Child(pic, "accessoryRoot");
		catHome.heartPrefab = HeartPrefab();
		catHome.loveUpText = LoveUpPrefab();
		catHome.tutorialPrefab = tutorial;
		// The can button's 0.25 box at y 0.95 spans 0.825 to 1.075. That is just above the top of
		// the cat's box at 0.8, so the two boxes don't overlap.
		Hit<ButtonUseCan>(cat, "ButtonUseCan", 0f, 0.95f, 0.25f);

		// Placed food and its refill dialog; placed accessory; the put spots
		GameObject food = main.foodPutItemPrefab = EngineHost.Prefab("foodPutItem");
		food.AddComponent<SpriteRenderer>();
		// The 0.5 box makes the placed food tappable, and the food holds the refill dialog prefab.
		food.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f);
		RefillFoodDialog refill = EngineHost.Prefab("refillFoodDialog").AddComponent<RefillFoodDialog>();
		food.AddComponent<FoodPutItem>().foodRefillDialog = refill.gameObject;
		// The refill dialog's popup is the shared imagined prefab.
		refill.popupDialog = imagined;
		Sprite(refill.gameObject, "icon");
		Label(refill.gameObject, "messageLabel");
		// gaugeRate is nested in gaugeBG, and countLabel is nested in countBG.
		Child(Child(refill.gameObject, "gaugeBG"), "gaugeRate");
		Label(Child(refill.gameObject, "countBG"), "countLabel");
		// Both arrows call NextViewItem through InspectorCall: -1 steps back and 1 steps forward.
		OnClick(Button<SimpleButton>(refill.gameObject, "buttonLeft"), refill, "NextViewItem", -1, null);
		OnClick(Button<SimpleButton>(refill.gameObject, "buttonRight"), refill, "NextViewItem", 1, null);
		// OK requests the refill, and buttonClose destroys the dialog.
		OnClick(Button<SimpleButton>(refill.gameObject, "buttonOK"), refill.RequestRefill);
		CloseButton(refill.gameObject, "buttonClose");
		main.accessoryPutItemPrefab = EngineHost.Prefab("accessoryPutItem");
		// Hit returns the added AccessoryPutItem, so the SpriteRenderer goes on that same
		// "accessory" child.
		Hit<AccessoryPutItem>(main.accessoryPutItemPrefab, "accessory", 0f, 0f, 0.5f).gameObject.AddComponent<SpriteRenderer>();
		main.foodSpotPrefab = EngineHost.Prefab("foodSpot");
		// Both spot prefabs get the same 0.5 box as the placed food.
		main.foodSpotPrefab.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f);
		main.foodSpotPrefab.AddComponent<homeFoodSpot>();
		main.accessorySpotPrefab = EngineHost.Prefab("accessorySpot");
		main.accessorySpotPrefab.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f);
		main.accessorySpotPrefab.AddComponent<homeAccessorySpot>();

		// Menu (under Panel): dress-up and home
		HomeMenu menu = EngineHost.Prefab("homeMenu").AddComponent<HomeMenu>();
		main.homeMenuPrefab = menu.gameObject;
		// The menu buttons go to MoveDressSelectScene and MoveHomeScene.
		menu.tutorialPrefab = tutorial;
		OnClick(Button<SimpleButton>(menu.gameObject, "buttonDress"), menu.MoveDressSelectScene);
		OnClick(Button<SimpleButton>(menu.gameObject, "buttonHome"), menu.MoveHomeScene);

		// Information image: ButtonInformationClose two levels below the root it destroys
		HomeInformation info = EngineHost.Prefab("information").AddComponent<HomeInformation>();
		main.informationPrefab = info.gameObject;
		info.ui2DSprite = Sprite(info.gameObject, "image");
		Button<ButtonInformationClose>(Child(info.gameObject, "frame"), "ButtonInformationClose");

		// Nade points
		NadePoint nade = NadePointPrefab();
		main.nadePointPrefab = nade.gameObject;
		// The nade point gets the item confirm dialog and a can-shortage dialog that closes by its
		// own button. Heal is wired to nade.buttonHeal.
		nade.itemDialogPrefab = itemConfirm;
		nade.canShortageDialogPrefab = EngineHost.Prefab("canShortageDialog");
		CloseButton(nade.canShortageDialogPrefab, "buttonClose");
		OnClick(Button<SimpleButton>(nade.gameObject, "buttonHeal"), nade.buttonHeal);

		// Dress present dialog
		ConfirmPresentDressDialog dress = EngineHost.Prefab("confirmPresentDressDialog").AddComponent<ConfirmPresentDressDialog>();
		main.presentDressDialogPrefab = dress.gameObject;
		dress.tutorialPrefab = tutorial;
		Label(dress.gameObject, "dressNameLabel");
		Sprite(dress.gameObject, "dressIcon");
		Label(dress.gameObject, "catNameLabel");
		Sprite(dress.gameObject, "catIcon");
		// Yes and No are only created here; no click is wired to them.
		Button<SimpleButton>(dress.gameObject, "buttonYes");
		Button<SimpleButton>(dress.gameObject, "buttonNo");

		// Scene buttons
		GameObject ui = new GameObject("homeUI");
		ButtonPresent present = Button<ButtonPresent>(ui, "ButtonPresent");
		// The present button holds the shared announce dialog and a gift panel built with the
		// shared confirm dialog.
		present.commonPopupPrefab = announce;
		present.presentPrefab = GiftPanelPrefab(confirm);
		Add<HomePresentNum>(present.gameObject, "HomePresentNum").gameObject.AddComponent<UI2DSprite>();
		ButtonHomeAdvertisement ad = Button<ButtonHomeAdvertisement>(ui, "ButtonHomeAdvertisement");
		// The ad button uses three shared dialogs: announce for the reward, imagined to confirm,
		// and confirm for errors.
		ad.rewardItemDialog = announce;
		ad.confirmDialog = imagined;
		ad.errorDialogPrefab = confirm;
		ProfileMain profile = EngineHost.Prefab("profile").AddComponent<ProfileMain>();
		Button<ButtonProfile>(ui, "ButtonProfile").profilePrefab = profile.gameObject;
		// Both profile inputs can be filled with the host's type command before Decide is tapped.
		profile.nameInput = Add<UIInput>(profile.gameObject, "nameInput");
		profile.birthdayInput = Add<UIInput>(profile.gameObject, "birthdayInput");
		OnClick(Button<SimpleButton>(profile.gameObject, "buttonDecide"), profile.Decide);
		ButtonCat buttonCat = Button<ButtonCat>(ui, "ButtonCat");
		buttonCat.catSelectPrefab = EngineHost.Prefab("catSelect");
		// The catSelect prefab is closed by its own button.
		CloseButton(buttonCat.catSelectPrefab, "buttonClose");
		buttonCat.tutorialPrefab = tutorial;
		// These buttons get no fields here.
		Button<ButtonCamera>(ui, "ButtonCamera");
		Button<ButtonAlbum>(ui, "ButtonAlbum");
		Button<ButtonAccessoryList>(ui, "ButtonAccessoryList");
		Button<ButtonBackGroundChange>(ui, "ButtonBackGroundChange");
		Button<ButtonMenuExchange>(ui, "ButtonMenuExchange");
		// Camera gacha goes through main.toCameraGacha, not through a button type of its own.
		OnClick(Button<SimpleButton>(ui, "ButtonCameraGacha"), main.toCameraGacha);
		SimpleButton option = Button<SimpleButton>(ui, "ButtonOption");
		// Option and help work the same way. A PrefabInstantiater on the button is called through
		// InspectorCall with the prefab as argument. InstantiateNotify takes no int, so the 0 goes
		// unused.
		OnClick(option, option.gameObject.AddComponent<PrefabInstantiater>(), "InstantiateNotify", 0, OptionPrefab());
		SimpleButton help = Button<SimpleButton>(ui, "ButtonHelp");
		OnClick(help, help.gameObject.AddComponent<PrefabInstantiater>(), "InstantiateNotify", 0, HelpPrefab());
	}

	// Gift box: GiftMain, its list (rows of GiftCatSentScrollItem), receive-all and close, the received-gifts dialog.
	static GameObject GiftPanelPrefab(GameObject confirm)
	{
		GiftMain gift = EngineHost.Prefab("giftPanel").AddComponent<GiftMain>();
		gift.commonPopupPrefab = confirm;
		gift.labelNumGiftNow = Label(gift.gameObject, "labelNumGiftNow");
		// Gift rows stack 0.35 apart, going down from (2.4, 1.6). The received dialog below
		// mirrors this at x -2.4.
		HomeScrollList(gift.gameObject, "giftList", 2.4f, 1.6f, 0.35f);
		OnClick(Button<SimpleButton>(gift.gameObject, "buttonReceiveAll"), gift.receiveManyGifts);
		OnClick(Button<SimpleButton>(gift.gameObject, "buttonClose"), gift.CloseGiftPanel);

		GameObject item = EngineHost.Prefab("giftItem");
		gift.scrollItemPrefab = item;
		item.AddComponent<GiftCatSentScrollItem>();
		// UIDragScrollView makes a host swipe on a row scroll the list.
		item.AddComponent<UIDragScrollView>();
		Label(item, "introduceLabel");
		Sprite(item, "cat_icon");
		Sprite(item, "accessoryIcon");
		// Each count label is placed inside its plate sprite.
		Label(Sprite(item, "goldBellCountPlate").gameObject, "goldBellCountLabel");
		Label(Sprite(item, "bellCountPlate").gameObject, "bellCountLabel");
		// The receive button is a SimpleButton with a 0.3 box at the row's origin; no click is
		// wired to it here.
		Hit<SimpleButton>(item, "buttonReceive", 0f, 0f, 0.3f);

		ReceiveGiftDialog complete = EngineHost.Prefab("receiveGiftDialog").AddComponent<ReceiveGiftDialog>();
		gift.completeDialogPrefab = complete.gameObject;
		// HomeScrollList returns the list, so GetComponentInChildren reaches down to its grid,
		// which then gets UICenterOnChild.
		HomeScrollList(complete.gameObject, "scrollItemView", -2.4f, 1.6f, 0.35f).GetComponentInChildren<UIGrid>().gameObject.AddComponent<UICenterOnChild>();
		// buttonYes closes the dialog.
		CloseButton(complete.gameObject, "buttonYes");
		complete.giftScrollItemPrefab = EngineHost.Prefab("giftReceiveItem");
		GiftReceiveScrollItem received = complete.giftScrollItemPrefab.AddComponent<GiftReceiveScrollItem>();
		// The bell sprites are loaded from Resources by name and cast to Sprite.
		received.bellSprite = (Sprite)Resources.Load("bell");
		received.goldBellSprite = (Sprite)Resources.Load("goldBell");
		Sprite(complete.giftScrollItemPrefab, "itemIcon");
		Label(complete.giftScrollItemPrefab, "countLabel");
		return gift.gameObject;
	}

	// Options: three volume sliders, sound tests, a check box, close.
	static GameObject OptionPrefab()
	{
		OptionMain option = EngineHost.Prefab("option").AddComponent<OptionMain>();
		option.bgmVolumeSlider = Add<OptionSoundSlider>(option.gameObject, "bgmSlider");
		option.seVolumeSlider = Add<OptionSoundSlider>(option.gameObject, "seSlider");
		option.voiceVolumeSlider = Add<OptionSoundSlider>(option.gameObject, "voiceSlider");
		// Each OptionSoundSlider gets a UISlider on its own object. The host command "type
		// bgmSlider 0.5" sets that slider's value and ends its drag with OnPress(false).
		foreach (OptionSoundSlider s in new[] { option.bgmVolumeSlider, option.seVolumeSlider, option.voiceVolumeSlider }) s.uiSlider = s.gameObject.AddComponent<UISlider>();
		OnClick(Button<SimpleButton>(option.gameObject, "buttonSeTest"), option.SoundTestSe);
		OnClick(Button<SimpleButton>(option.gameObject, "buttonVoiceTest"), option.SoundTestVoice);
		ButtonOptionCheckBox box = Button<ButtonOptionCheckBox>(option.gameObject, "ButtonOptionCheckBox");
		box.onButton = Child(box.gameObject, "on");
		box.offButton = Child(box.gameObject, "off");
		// The box starts with "on" showing and "off" inactive.
		box.offButton.SetActive(false);
		// The close button holds the option prefab itself as the thing it closes.
		Button<ButtonOptionClose>(option.gameObject, "ButtonOptionClose").closePrefab = option.gameObject;
		return option.gameObject;
	}

	// Help: HelpMain with the web view window prefab.
	static GameObject HelpPrefab()
	{
		HelpMain help = EngineHost.Prefab("help").AddComponent<HelpMain>();
		// Help holds a web viewer window prefab of its own.
		help.uniWebViewerWindowPrefab = WebViewerWindowPrefab();
		return help.gameObject;
	}
}
