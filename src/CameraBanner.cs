/*
 * A clickable banner that downloads its image from a URL and, when pressed after the image has
 * arrived, plays a short sound and opens a notice object pointed at the banner's web page. Its
 * owner drives visibility through IsShow, which switches the sprite and the collider together.
 */
using UnityEngine;
using System.Collections;

public class CameraBanner : ButtonBase {

	CameraBannerData cameraBannerData;

	UI2DSprite ui2DSprite;

	BoxCollider boxCollider;

	public GameObject noticePrefab;

	/// <summary>
	/// Reads as false while the sprite component has not been fetched yet, that is before Start has
	/// run.
	/// </summary>
	public bool IsShow
	{
		get
		{
			if (ui2DSprite != null)
			{
				return ui2DSprite.enabled;
			}
			return false;
		}

		set
		{
			if (ui2DSprite != null)
			{
				ui2DSprite.enabled = value;
			}
			if (boxCollider != null)
			{
				boxCollider.enabled = value;
			}
		}
	}

	/// <summary>
	/// Starts hidden with no sprite; IsShow and the SetParam callback both rely on the components
	/// cached here.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		ui2DSprite = gameObject.GetComponent<UI2DSprite>();
		ui2DSprite.sprite2D = null;
		ui2DSprite.enabled = false;
		boxCollider = gameObject.GetComponent<BoxCollider>();
		boxCollider.enabled = false;
	}

	/// <summary>
	/// Keeps the data for exec and starts the download; the sprite is set only when the coroutine
	/// finishes, so exec does nothing until then.
	/// </summary>
	public void SetParam(CameraBannerData cameraBannerData)
	{
		this.cameraBannerData = cameraBannerData;
		StartCoroutine(LoadSprite (cameraBannerData.sprite_url,(Sprite sprite) => {
			ui2DSprite.sprite2D = sprite;
		}));
	}

	override protected void exec()
	{
		if (ui2DSprite.sprite2D != null)
		{
			UtilSound.playVolumeSE (SEConst.SE_BUTTON_SHORT);
			GameObject newObject = Instantiate (noticePrefab) as GameObject;
			NoticeMain noticeMain = newObject.GetComponent<NoticeMain>();
			noticeMain.URL = cameraBannerData.web_page_url;
		}
	}

	/// <summary>
	/// Waits for the request, then wraps the whole downloaded texture in a sprite pivoted at its
	/// centre and hands it to callback.
	/// </summary>
	private IEnumerator LoadSprite(string url, System.Action<Sprite> callback)
	{
		WWW www = new WWW(url);
		yield return www;
		callback(Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0.5f,0.5f)));
	}
}
