/*
 * Moves itself under Panel. For info entry 2 only, it downloads info_<no>.png when that number is
 * higher than the one stored in PlayerPrefs, and shows the image in ui2DSprite.
 */
using UnityEngine;
using System;
using System.Collections;

public class HomeInformation : MonoBehaviour
{	
	private string img_url = Environment.HTML_RESOURCE_URL + "/information/";
	
	public UI2DSprite ui2DSprite;

	void Start()
	{
		transform.parent = GameObject.Find("Panel").transform;
		foreach (InfoNoData dat in LoadDataBase<HomeData>.Instance.infoNoDataList) {
			if (dat.id == 2) {
				string storageName = "info_id_" + dat.id;
				// GetInt returns 0 when the key is absent, so any positive number counts as new.
				if (dat.no > PlayerPrefs.GetInt(storageName, 0)) {
					// 新しい情報がある
					// ウェブから画像DL
					string url = img_url + "info_" + dat.no + ".png";

					StartCoroutine (LoadSprite(url, (sprite) => {
						ui2DSprite.sprite2D = sprite;
					}));
				}
			}
		}
	}

	private IEnumerator LoadSprite(string url, Action<Sprite> callback) {
		WWW www = new WWW (url);
		yield return www;
		// On a download error, the callback is not called and the sprite stays unchanged.
		if (www.error != null) {
		} else {
			// The sprite covers the whole texture and is pivoted at its centre.
			callback.Invoke(Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f)));
		}
	}
}
