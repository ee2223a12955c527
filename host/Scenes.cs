// The start: scene builders. Each creates a scene's root objects with the game's own scripts and the blank
// placeholder prefabs and children that those scripts look up, wired as the inspector would. No game logic.
using System;
using UnityEngine;
using UnityEngine.Events;

static partial class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("mediaPlayer", MediaPlayerScene);
		EngineHost.RegisterScene("title", TitleScene);
		EngineHost.RegisterScene("load", LoadScene);
		RegisterHome();
		RegisterLists();
		RegisterShop();
		RegisterCamera();
	}

	// Each is written in the scene file of its own (SceneHome.cs, SceneLists.cs, SceneShop.cs, SceneCamera.cs).
	static partial void RegisterHome();
	static partial void RegisterLists();
	static partial void RegisterShop();
	static partial void RegisterCamera();

	// ---- helpers ----

	static int spot;

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	// A tappable object: its script and a box collider at a place of its own on screen, so that taps don't overlap.
	static T Button<T>(GameObject parent, string name) where T : Component { return OnSpot<T>(Child(parent, name)); }

	// A prefab whose root is tappable the same way (a list moves it).
	static T Tappable<T>(string name) where T : Component { return OnSpot<T>(EngineHost.Prefab(name)); }

	static T OnSpot<T>(GameObject go) where T : Component
	{
		int n = spot++ % 300;
		go.transform.position = new Vector3(-2.6f + (n % 14) * 0.4f, 4.8f - (n / 14) * 0.4f, 0f);
		go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1f);
		return go.AddComponent<T>();
	}

	static UILabel Label(GameObject parent, string name) { return Add<UILabel>(parent, name); }

	static UI2DSprite Sprite(GameObject parent, string name) { return Add<UI2DSprite>(parent, name); }

	static void OnClick(SimpleButton button, UnityAction call) { button.onClickEvent.AddPersistentListener(call); }

	static GameObject Camera(string name)
	{
		GameObject go = new GameObject(name);
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, 0f, -10f);
		go.AddComponent<Camera>();
		return go;
	}

	// A dialog prefab with the script T, "title", "message" and the buttons of DialogPopup; callers add their extra children.
	static GameObject Dialog<T>(string name) where T : Component
	{
		GameObject prefab = EngineHost.Prefab(name);
		prefab.AddComponent<T>();
		Label(prefab, "title");
		Label(prefab, "message");
		Button<SimpleButton>(prefab, "buttonYes");
		Button<SimpleButton>(prefab, "buttonNo");
		Button<SimpleButton>(prefab, "buttonOK");
		return prefab;
	}

	// The common dialog prefab (DialogPopup), every SceneBase's confirmPopupPrefab.
	static GameObject DialogPrefab() { return Dialog<DialogPopup>("dialogPopup"); }

	// LiliyaAnnounceDialog: one child per pose ("liliya" + pose), the one asked for shown.
	static GameObject LiliyaPrefab()
	{
		GameObject d = Dialog<LiliyaAnnounceDialog>("liliyaAnnounceDialog");
		foreach (LiliyaAnnounceDialog.LiliyaPose pose in Enum.GetValues(typeof(LiliyaAnnounceDialog.LiliyaPose))) Child(d, "liliya" + pose);
		return d;
	}

	static GameObject ImaginedPrefab()
	{
		GameObject d = Dialog<LiliyaImaginedDialog>("liliyaImaginedDialog");
		Sprite(d, "itemIcon");
		return d;
	}

	// A web page window (UniWebViewerWindow with its UniWebViewer prefab) and its close button.
	static UniWebViewerWindow WebViewerWindowPrefab()
	{
		UniWebViewerWindow window = EngineHost.Prefab("uniWebViewerWindow").AddComponent<UniWebViewerWindow>();
		window.uniWebViewerPrefab = EngineHost.Prefab("uniWebViewer").AddComponent<UniWebViewer>();
		OnClick(Button<SimpleButton>(window.gameObject, "buttonClose"), window.Close);
		return window;
	}

	// The stroking heart, the "なつき+N" text and the nade points, shared by the home cat and the Live2D cat.
	static GameObject HeartPrefab() { return EngineHost.Prefab("heart").AddComponent<NadeEffect>().gameObject; }

	static GameObject LoveUpPrefab()
	{
		LoveUp loveUp = EngineHost.Prefab("loveUp").AddComponent<LoveUp>();
		loveUp.labelPrefab = EngineHost.Prefab("loveUpLabel");
		loveUp.labelPrefab.AddComponent<LoveUplLabel>();
		Label(loveUp.labelPrefab, "Label");
		return loveUp.gameObject;
	}

	static NadePoint NadePointPrefab()
	{
		NadePoint nade = EngineHost.Prefab("nadePoint").AddComponent<NadePoint>();
		nade.nadeHeart = new GameObject[] { Child(nade.gameObject, "heart1"), Child(nade.gameObject, "heart2"), Child(nade.gameObject, "heart3") };
		nade.timeLabel = Label(nade.gameObject, "timeLabel");
		return nade;
	}

	// ---- mediaPlayer, title, load ----

	static void MediaPlayerScene()
	{
		Camera("Main Camera");
		MediaPlayerMain main = new GameObject("mediaPlayerMain").AddComponent<MediaPlayerMain>();
		GameObject player = EngineHost.Prefab("mediaPlayer");
		MediaPlayer media = player.AddComponent<MediaPlayer>();
		media.mediaPlayerCtrl = Add<MediaPlayerCtrl>(player, "mediaPlayerCtrl");
		media.renderer = media.mediaPlayerCtrl.gameObject.AddComponent<Renderer>();
		main.mediaPlayerPrefab = player;
	}

	static void TitleScene()
	{
		Camera("Main Camera");
		SceneBaseExtended main = new GameObject("titleMain").AddComponent<SceneBaseExtended>();
		main.confirmPopupPrefab = DialogPrefab();
		Button<ButtonHome>(main.gameObject, "buttonStart");
	}

	// The additive "load" scene: the shared NGUI camera and panel, the loading overlay and the ad SDK's handler, kept across scenes.
	static void LoadScene()
	{
		GameObject root = new GameObject("load");
		NowLoading loading = root.AddComponent<NowLoading>();
		loading.nguiCamera = Camera("NGUICamera").GetComponent<Camera>();
		loading.nguiCamera.transform.SetParent(root.transform, false);
		loading.nguiPanel = Child(root, "Panel");
		loading.nguiPanel.AddComponent<UIPanel>();
		Add<NoahHandler>(root, "NoahHandler");
		loading.loadingWidget = Add<UIWidget>(loading.nguiPanel, "nowLoading");
	}
}
