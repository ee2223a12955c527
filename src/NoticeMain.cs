/*
 * Shows the page at URL in a web-view window parented under the "Panel" object, and destroys
 * itself when that window is destroyed. When it is destroyed, it stores the latest notice number
 * for info id 1 in PlayerPrefs. URL must be set before Start runs.
 */
using UnityEngine;

public class NoticeMain : MonoBehaviour {

	public UniWebViewerWindow uniWebViewerWindowPrefab;

	private string url = string.Empty;
	public string URL {
		set{
			url = value;
		}
	}
	UniWebViewerWindow uniWebViewerWindow;

	// Use this for initialization
	void Start () {
		transform.parent = GameObject.Find("Panel").transform;

		uniWebViewerWindow = Instantiate(uniWebViewerWindowPrefab) as UniWebViewerWindow;
		uniWebViewerWindow.transform.parent = transform;

		uniWebViewerWindow.Load(url, 1.0f, 1.0f); 
		uniWebViewerWindow.OnReceivedMessage += (obj) => { 
			// just noop.
		};
		uniWebViewerWindow.OnUniWebViewerWindowDestroy += () => 
		{
			Destroy(gameObject);
		};
	}

	void OnDestroy() {
		foreach (InfoNoData item in LoadDataBase<HomeData>.Instance.infoNoDataList) {
			if (item.id == 1) {
				string key = "info_id_" + item.id;
				// The stored number under "info_id_1" only ever increases here; a lower number is
				// ignored.
				if (item.no > PlayerPrefs.GetInt(key, 0)) {
					PlayerPrefs.SetInt(key, item.no);
				}
			}
		}
		PlayerPrefs.Save();
	}
}
