/*
 * A clickable banner that downloads its image and opens a notice page. BannerData holds the image
 * address, built on the resource root, and the page address. SetParam stores the data and starts
 * the download, which fills in the sprite when done. The banner starts hidden and unclickable, and
 * only IsShow turns the sprite and collider back on.
 */
using System;
using System.Collections;
using UnityEngine;

public class BannerData {

    public string sprite_url { get; private set; }
    public string web_page_url { get; private set; }

    public BannerData(string spriteURL, string webPageURL) {
        // For example, "a.png" becomes HTML_RESOURCE_URL followed by "/a.png".
        sprite_url = Environment.HTML_RESOURCE_URL + '/' + spriteURL;
        web_page_url = webPageURL;
    }
}

public class UrlBanner : ButtonBase {

    private BannerData bannerData;

    private UI2DSprite ui2DSprite;
    private BoxCollider boxCollider;

    public GameObject noticePrefab;

    public Boolean IsShow {
        set {
            if( ui2DSprite != null )    ui2DSprite.enabled  = value;
            if( boxCollider != null )   boxCollider.enabled = value;
        }

        // Visibility is read from the sprite alone; before Start has found the sprite, the banner
        // reports hidden.
        get {
            if(ui2DSprite != null) {
                return ui2DSprite.enabled;
            }
            return false;
        }
    }

	// Use this for initialization
	protected override void Start () {
        base.Start();

        ui2DSprite              = gameObject.GetComponent<UI2DSprite>();
        ui2DSprite.sprite2D     = null;
        ui2DSprite.enabled      = false;

        boxCollider             = gameObject.GetComponent<BoxCollider>();
        boxCollider.enabled     = false;
    }

    public void SetParam(BannerData bannerData) {
        this.bannerData = bannerData;

        StartCoroutine(LoadSprite(bannerData.sprite_url, (Sprite sprite) => {
            ui2DSprite.sprite2D = sprite;
        }));
    }

    protected override void exec () {
        // Clicks before the image arrives do nothing, so a notice never opens for a banner without
        // a picture.
        if (ui2DSprite.sprite2D != null) {
            //指定された広告キャンペーン番号を開く
            UtilSound.playVolumeSE(SEConst.SE_BUTTON_SHORT);

            GameObject noticeObj    = Instantiate(noticePrefab) as GameObject;
            NoticeMain notice       = noticeObj.GetComponent<NoticeMain>();
            notice.URL              = bannerData.web_page_url;
        }
	}

    IEnumerator LoadSprite(string url, Action<Sprite> callback) {
        WWW www = new WWW(url);
        yield return www;

        callback(Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f)));
    }
}
