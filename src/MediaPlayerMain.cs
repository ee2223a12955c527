/*
 * Startup scene. When opPlayFlg is set it plays the opening movie, scaled and rotated for a
 * portrait screen, and goes to the title scene when the movie ends or mouse button 0 is released.
 * Otherwise it goes straight to the title scene. The movie volume follows the saved BGM volume
 * every frame, and the player is unloaded when this object is destroyed.
 */
using UnityEngine;

public class MediaPlayerMain : MonoBehaviour {

	public static bool opPlayFlg = false;

	public GameObject mediaPlayerPrefab;
	public GameObject videoTexturePlayerPrefab;

	private MediaPlayer mediaPlayer;
	private VideoTexturePlayer videoTexturePlayer;
	private int bgmVolume = 100;

	void Start()
	{
		// パーティトラック起動設定
		AppPartyTrack.Start ();

		// BGM（音量）の取得
		this.bgmVolume = PlayerPrefs.GetInt("bgmVolume", OptionMain.DEFAULT_BGM_VOLUME);

		if(opPlayFlg)
		{
			float release = Util.getAndroidVersion();
			// Android versions below 4.0 skip the movie and go directly to the title scene.
			if(release < 4.0f)
			{
				// Androidのバージョンが、指定より小さい場合
				Application.LoadLevel("title");
				return;
			}

			GameObject mediaPlayerObj = Instantiate(this.mediaPlayerPrefab) as GameObject;
			this.mediaPlayer = mediaPlayerObj.GetComponent<MediaPlayer>();
			this.mediaPlayer.Load("opening.mp4");
			this.mediaPlayer.Play();

			// Scale（縦横反転）
			GameObject mediaPlayerCtrlObj = mediaPlayerObj.transform.FindChild("mediaPlayerCtrl").gameObject;
			Vector3 scale = mediaPlayerCtrlObj.transform.localScale;
			float aspect = this.Aspect();
			scale.x = scale.x * aspect;
			scale.y = scale.y * aspect;
			// Negating y mirrors the image vertically, and the rotation below then turns it into
			// place.
			scale.y = scale.y * -1;
			mediaPlayerCtrlObj.transform.localScale = scale;

			// Rotate（反時計回りに90度）
			Vector3 rotate = mediaPlayerCtrlObj.transform.localRotation.eulerAngles;
			mediaPlayerCtrlObj.transform.localRotation = Quaternion.Euler (rotate.x, rotate.y, rotate.z - 90);
		}
		else
		{
			NowLoading.setVisible(true);
			Application.LoadLevel("title");
		}
	}

	private float Aspect()
	{
		float x = 0.5625f;
		// x is a 9:16 ratio and y is the screen ratio with 100 added to the width. The result
		// divides the smaller ratio by the larger, so it stays at or below 1. For example,
		// 1080x1920 gives y = 1180/1920 ≈ 0.615, so aspect = 0.5625/0.615 ≈ 0.915.
		float y = (float)(Screen.width + 100) / Screen.height;
		float aspect = 1.0f;

		if(x > y)
		{
			aspect = y / x;
		}
		else
		{
			aspect = x / y;
		}

		return aspect;
	}

	void Update()
	{
		if(this.mediaPlayer != null)
		{
			this.mediaPlayer.Volume = this.bgmVolume;

			if(this.mediaPlayer.IsEnd || Input.GetMouseButtonUp(0))
			{
				Application.LoadLevel("title");
			}
		}
	}

	void OnDestroy()
	{
		if(this.mediaPlayer != null)
		{
			this.mediaPlayer.Unload();
		}
	}
}
