// The start: list scenes (accessoryList, backGroundChange, album) and the scenes the house-cat settings and
// dress-up move to. Generic helpers first (shared with the other scene files); CloseButton is SceneHome.cs's.
using UnityEngine;

static partial class Scenes
{
	// A scroll view under go: "scrollView" (UIPanel, UIScrollView) holding "grid", whose UIGrid is returned.
	static UIGrid ScrollView(GameObject go)
	{
		// The UIPanel goes on scrollView next to the UIScrollView, and the grid child is what gets
		// returned.
		GameObject view = Child(go, "scrollView");
		view.AddComponent<UIPanel>();
		view.AddComponent<UIScrollView>();
		return Add<UIGrid>(view, "grid");
	}

	// A ScrollListView on go with its scroll view, the grid laid out in the screen's bottom strip.
	static ScrollListView ScrollList(GameObject go)
	{
		UIGrid grid = ScrollView(go);
		// This is the grid's world position. With 18 cells per line at 0.3 apart, the last cell of
		// a line sits 5.1 to the right of the first, at x 2.45.
		grid.transform.position = new Vector3(-2.65f, -3.95f, 0f);
		grid.maxPerLine = 18;
		grid.cellWidth = 0.3f;
		grid.cellHeight = 0.3f;
		// The ScrollListView goes on go itself, not on the scrollView child.
		return go.AddComponent<ScrollListView>();
	}

	/// <summary>
	/// Each call makes a new tutorial prefab, so AccessoryListScene gets its own.
	/// </summary>
	static GameObject TutorialPrefab() { return EngineHost.Prefab("tutorial").AddComponent<Tutorial>().gameObject; }

	static GameObject ItemConfirmPrefab()
	{
		GameObject d = Dialog<ItemConfirmDialog>("itemConfirmDialog");
		Label(d, "count");
		Sprite(d, "itemIcon");
		return d;
	}

	// A scene main (SceneBase) with the common dialog and the way home.
	static T SceneMain<T>(string name) where T : SceneBase
	{
		// As in HomeScene, spot is reset to 0 before any Button call, here the one for buttonHome.
		spot = 0;
		Camera("Main Camera");
		T main = new GameObject(name).AddComponent<T>();
		main.confirmPopupPrefab = DialogPrefab();
		Button<ButtonHome>(main.gameObject, "buttonHome");
		return main;
	}

	static partial void RegisterLists()
	{
		EngineHost.RegisterScene("accessoryList", AccessoryListScene);
		EngineHost.RegisterScene("backGroundChange", BackGroundChangeScene);
		EngineHost.RegisterScene("album", AlbumScene);
		// houseCat gets only the scene main, with the common dialog and buttonHome.
		EngineHost.RegisterScene("houseCat", () => SceneMain<SceneBaseExtended>("houseCatMain"));
		// The assignment inside the lambda gives dressUp the same Live2D cat that birth uses.
		EngineHost.RegisterScene("dressUp", () => SceneMain<DressUpMain>("dressUpMain").catPrefab = Live2DCatPrefab());
	}

	static void AccessoryListScene()
	{
		accessoryListMain main = SceneMain<accessoryListMain>("accessoryListMain");
		// The empty notice is a prefab that carries only a UILabel.
		main.emptyAnnouceLabel = EngineHost.Prefab("emptyAnnouceLabel").AddComponent<UILabel>().gameObject;

		GameObject listObject = new GameObject("accessoryScrollList");
		// ScrollList puts the ScrollListView on listObject first, and AccessoryScrollList is added
		// after it on the same object.
		ScrollList(listObject);
		AccessoryScrollList list = listObject.AddComponent<AccessoryScrollList>();
		list.tutorialPrefab = TutorialPrefab();

		AccessoryScrollItem accessory = Tappable<AccessoryScrollItem>("accessoryScrollItem");
		// Accessory rows can drag the list; food rows get no UIDragScrollView.
		accessory.gameObject.AddComponent<UIDragScrollView>();
		accessory.confirmPopupDialog = ItemConfirmPrefab();
		Label(accessory.gameObject, "sizeLabel");
		Label(accessory.gameObject, "itemNameLabel");
		Label(accessory.gameObject, "introduceLabel");
		Sprite(accessory.gameObject, "item");
		Child(accessory.gameObject, "putNow");
		list.scrollItemPrefab = accessory.gameObject;

		FoodScrollItem food = Tappable<FoodScrollItem>("foodScrollItem");
		food.popUpDialog = ImaginedPrefab();
		Label(food.gameObject, "titleLabel");
		Label(food.gameObject, "itemNameLabel");
		Label(food.gameObject, "introduceLabel");
		Sprite(food.gameObject, "item");
		Label(Child(food.gameObject, "countBG"), "countLabel");
		list.fooditemPrefab = food.gameObject;
	}

	static void BackGroundChangeScene()
	{
		BackGroundChangeMain main = SceneMain<BackGroundChangeMain>("backGroundChangeMain");
		// ScrollList returns the ScrollListView, whose GameObject is the list prefab itself.
		main.scrollListViewPrefab = ScrollList(EngineHost.Prefab("backGroundScrollList")).gameObject;

		BackGroundChangeScrollItem item = Tappable<BackGroundChangeScrollItem>("backGroundChangeScrollItem");
		item.confirmPopupDialog = ItemConfirmPrefab();
		Label(item.gameObject, "titleLabel");
		Label(item.gameObject, "itemNameLabel");
		Label(item.gameObject, "introduceLabel");
		Sprite(item.gameObject, "item");
		Child(item.gameObject, "putNow");
		Child(item.gameObject, "impossible");
		main.scrollItemPrefab = item.gameObject;

		// The preview is made directly in the scene, with its sprite and two lock children, and
		// nothing here points at it.
		GameObject preview = new GameObject("backGroundChangePreview");
		preview.AddComponent<BackGroundChangePreview>();
		Sprite(preview, "previewSprite");
		Child(preview, "lock01");
		Child(preview, "lock02");
	}

	static void AlbumScene()
	{
		AlbumMain main = SceneMain<AlbumMain>("albumMain");

		GameObject listPrefab = EngineHost.Prefab("albumScrollList");
		ScrollList(listPrefab);
		AlbumScrollList list = listPrefab.AddComponent<AlbumScrollList>();
		list.emptyAnnoucePrefab = EngineHost.Prefab("emptyAnnouceLabel").AddComponent<UILabel>().gameObject;
		AlbumScrollItem item = Tappable<AlbumScrollItem>("albumScrollItem");
		// Album rows take a LongPressButton in addition to the tap; the host's hold command
		// presses for a chosen number of frames.
		item.gameObject.AddComponent<LongPressButton>();
		Child(item.gameObject, "cursor");
		// The favorite mark starts inactive.
		Child(item.gameObject, "favorite").SetActive(false);
		Sprite(item.gameObject, "photo");
		list.scrollItemPrefab = item.gameObject;
		main.albumScrollListViewPrefab = listPrefab;

		main.albumCountsPrefab = EngineHost.Prefab("albumCounts");
		Label(main.albumCountsPrefab, "countLabel");

		main.photoDialogPrefab = Dialog<PhotoDialog>("photoDialog");
		Sprite(main.photoDialogPrefab, "photo");

		GameObject menuPrefab = EngineHost.Prefab("albumPopupMenu");
		AlbumPopupMenu menu = menuPrefab.AddComponent<AlbumPopupMenu>();
		menu.photoDialogPrefab = main.photoDialogPrefab;
		// The preview and the photo view share the one PhotoDialog prefab.
		menu.photoPreviewDialogPrefab = main.photoDialogPrefab;
		// The menu's error dialog is a Liliya prefab of its own.
		menu.errorDialogPrefab = LiliyaPrefab();
		GameObject window = Child(menuPrefab, "window");
		Button<SimpleButton>(window, "buttonPreview");
		Button<SimpleButton>(window, "buttonShare");
		Button<SimpleButton>(window, "buttonDelete");
		CloseButton(menuPrefab, "buttonClose");
		main.menuPrefab = menuPrefab;
	}
}
