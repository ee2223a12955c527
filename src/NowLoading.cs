/*
 * Keeps one loading overlay alive across scenes and publishes the shared NGUI camera and panel to
 * SceneBase. It also clears SceneBase.moving once the async scene load finishes. The static
 * methods do nothing until an instance has woken.
 */
using UnityEngine;

/// <summary>
/// 読み込み中の表示。最初のSceneBaseが追加で読み込む"load"シーンのルートに置き、シーンをまたいで残す
/// 共有のNGUIカメラとパネルを公開し、シーン遷移が終わったら移動中フラグを戻して表示を消す
/// </summary>
public class NowLoading : MonoBehaviour
{
	/// <summary>
	/// フェードインにかける時間
	/// </summary>
	private const float FADE_TIME = 0.5f;

	/// <summary>
	/// 共有のNGUIカメラ
	/// </summary>
	public Camera nguiCamera;

	/// <summary>
	/// 共有のNGUIパネル(シーンの終わりに子を消す)
	/// </summary>
	public GameObject nguiPanel;

	/// <summary>
	/// 読み込み中の表示
	/// </summary>
	public UIWidget loadingWidget;

	private static NowLoading instance;

	private float fadeTimer;

	void Awake()
	{
		instance = this;
		// Surviving scene loads lets the overlay cover scene changes and keeps the shared camera
		// and panel valid.
		DontDestroyOnLoad(gameObject);

		SceneBase.NGUICamera = nguiCamera;
		SceneBase.NGUIPanel = nguiPanel;

		loadingWidget.gameObject.SetActive(false);
	}

	void Update()
	{
		// シーンの読み込みが終わったら次のシーン移動を受け付ける
		if (SceneBase.moving && SceneBase.scene_ao != null && SceneBase.scene_ao.isDone)
		{
			SceneBase.moving = false;
			loadingWidget.gameObject.SetActive(false);
		}

		if (fadeTimer > 0)
		{
			fadeTimer -= Time.deltaTime;
			// Alpha rises from 0 to 1 over FADE_TIME: with 0.25 left it is 0.5, and the last step
			// clamps to fully opaque.
			setAlpha(1f - Mathf.Clamp01(fadeTimer / FADE_TIME));
		}
	}

	private void setAlpha(float alpha)
	{
		Color color = loadingWidget.color;
		color.a = alpha;
		loadingWidget.color = color;
	}

	/// <summary>
	/// 読み込み中表示の切り替え
	/// </summary>
	public static void setVisible(bool visible)
	{
		if (instance != null)
		{
			instance.loadingWidget.gameObject.SetActive(visible);
		}
	}

	/// <summary>
	/// 読み込み中表示を透明からフェードインさせる
	/// </summary>
	public static void fadeIn()
	{
		if (instance != null)
		{
			instance.fadeTimer = FADE_TIME;
			instance.setAlpha(0f);
		}
	}

	/// <summary>
	/// 共有パネルに残ったシーンのNGUIオブジェクトを消す
	/// </summary>
	public static void clearNGUIChild()
	{
		if (instance == null)
		{
			return;
		}
		Transform panel = instance.nguiPanel.transform;
		for (int i = panel.childCount - 1; i >= 0; i--)
		{
			GameObject child = panel.GetChild(i).gameObject;
			// The overlay widget is skipped so it outlives the scene it was shown over.
			if (child != instance.loadingWidget.gameObject)
			{
				Destroy(child);
			}
		}
	}
}
