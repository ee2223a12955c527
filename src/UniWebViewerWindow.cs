/*
 * Dialog window that owns one web viewer. Popup instantiates the dialog prefab and calls Load,
 * which spawns the viewer as a child and loads the address. Close stops and hides the page at
 * once, but the window is destroyed only after closeTime runs out in Update, and destruction
 * raises OnUniWebViewerWindowDestroy. OnReceivedMessage forwards to the viewer, so it can be
 * subscribed only after Load.
 */
using System;
using UnityEngine;

public class UniWebViewerWindow : MonoBehaviour {

    private const float WINDOW_SIZE_X = 400f; //作成時のホワイトボードの大きさはこの大きさを基準に作ってください
    private const float WINDOW_SIZE_Y = 350f; //作成時のホワイトボードの大きさはこの大きさを基準に作ってください

    public UniWebViewer uniWebViewerPrefab;

    private UniWebViewer uniWebViewer;
    private Action uniWebViewerWindowDestroyEvent = delegate { }; //このウィンドウがDestroyされるイベント
    private bool isClose = false;
    private float closeTime = 0.8f;

    public event Action OnUniWebViewerWindowDestroy { add { uniWebViewerWindowDestroyEvent += value; } remove { uniWebViewerWindowDestroyEvent -= value; } }
    public event Action<UniWebViewMessage> OnReceivedMessage { add { uniWebViewer.OnReceivedMessage += value; } remove { uniWebViewer.OnReceivedMessage -= value; } }

    //読み込みする
    public void Load(string url, float windowScaleX = 1f, float windowScaleY = 1f) {
        uniWebViewer = Instantiate(uniWebViewerPrefab) as UniWebViewer;
        uniWebViewer.gameObject.transform.SetParent(transform, false);

        Vector2 position = new Vector2 (0f, -37.5f);
        // The scales multiply the base size; for example, 0.5 and 1 give a 200x350 window in
        // reference units. The offset moves the window 37.5 pixels down.
        Vector2 windowSize = new Vector2 (WINDOW_SIZE_X * windowScaleX, WINDOW_SIZE_Y * windowScaleY);
        uniWebViewer.Load(url, position, windowSize);

        uniWebViewer.OnWebViewShouldClose += () =>
        {
            Close();
        };
    }

    ////////////////////////////////////////////////////////////////////////// Controll
    public void Close() {
        isClose = true;
        uniWebViewer.Stop();
    }

    private void Update()
    {
        if(isClose)
        {
            // closeTime is never reset, so the 0.8 second delay runs once; further Close calls
            // only stop the view again.
            closeTime -= Time.deltaTime;
            if(closeTime < 0f)
            {
                uniWebViewer.Close();
                Destroy(gameObject);
            }
        }
    }

    private void OnDestroy()
    {
        uniWebViewerWindowDestroyEvent();
    }

    ////////////////////////////////////////////////////////////////////////// StaticFunction
    public static UniWebViewerWindow Popup(GameObject dialogPrefab, string url) {
        GameObject go = Instantiate(dialogPrefab) as GameObject;
        UniWebViewerWindow window = go.GetComponent<UniWebViewerWindow>();
        window.Load (url);
        return window;
    }
}
