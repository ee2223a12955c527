/*
 * Shows the help page in a web viewer window parented under the scene object named "Panel", and
 * destroys itself when that window is destroyed.
 */
using UnityEngine;

public class HelpMain : MonoBehaviour {
	
	public UniWebViewerWindow uniWebViewerWindowPrefab;
	private UniWebViewerWindow uniWebViewerWindow;
	
	// Use this for initialization
	void Start () {

		transform.parent = GameObject.Find ("Panel").transform;

		uniWebViewerWindow = Instantiate (uniWebViewerWindowPrefab) as UniWebViewerWindow;
		uniWebViewerWindow.transform.parent = transform;
		uniWebViewerWindow.Load ("http://member.example/?page_id=6", 1.0f, 1.0f);
		// Messages from the page are received and ignored.
		uniWebViewerWindow.OnReceivedMessage += (obj) => {
		};
		// ウインドウを閉じた場合
		uniWebViewerWindow.OnUniWebViewerWindowDestroy += () => {
           Destroy(gameObject);
		};
	}
}
