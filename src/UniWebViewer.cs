/*
 * Hosts one UniWebView component on this object, sizes it as a centered window, and shows it only
 * after a successful load. Load creates the component and hooks its handlers on first use, then
 * reuses it. Stop hides the view and keeps it; Close destroys it and drops the reference, so the
 * next Load builds a new one. Messages from the page are logged and passed to subscribers of the
 * base class event.
 */
using UnityEngine;

public class UniWebViewer : UniWebViewerBase {

    /// <summary>
    /// Window sizes are given in this reference resolution and scaled per axis by the real screen
    /// size.
    /// </summary>
    private const float TARGET_WIDTH = 480f; //基本的にこのサイズで作る
    private const float TARGET_HEIGHT = 720f;//基本的にこのサイズで作る

    private UniWebView uniWebView = null;

    private Vector2 position;
    private Vector2 windowSize;

    public override void Load(string url, Vector2 position, Vector2 windowSize) {

        if(uniWebView == null)
        {
            uniWebView = gameObject.AddComponent<UniWebView>();
            uniWebView.OnLoadComplete += OnLoadComplete;
            uniWebView.OnReceivedMessage += OnReceivedMessage;
            uniWebView.OnWebViewShouldClose += OnWebViewShouldClose;
        }

        this.position = position;
        this.windowSize = windowSize;

        Vector2 scale = new Vector2(Screen.width / TARGET_WIDTH, Screen.height / TARGET_HEIGHT);

        // The margins center the scaled window, and position is added in raw screen pixels.
        // Example: a 960x1440 screen gives a scale of 2,2, so a 400x350 window becomes 800x700.
        // With position (0,-37.5), y0 = 370+37.5 = 407 and y1 = 332, which moves the window down,
        // and 80 is left on both sides.
        int y0 = (int)((Screen.height - (windowSize.y * scale.y)) * 0.5f - position.y);
        int x0 = (int)((Screen.width - (windowSize.x * scale.x)) * 0.5f + position.x);
        int y1 = (int)((Screen.height - (windowSize.y * scale.y)) * 0.5f + position.y);
        int x1 = (int)((Screen.width - (windowSize.x * scale.x)) * 0.5f - position.x);
        uniWebView.insets = new UniWebViewEdgeInsets(y0, x0, y1, x1);
    

        uniWebView.url = url;
        uniWebView.Load();
    }

    private float Aspect()
    {
        float targetaspect = 1.5f;//基本的にこのサイズで作る

        float windowaspect = (float)Screen.height / (float)Screen.width;
        float scaleheight = 1.0f;
        if (targetaspect > windowaspect)
        {
            scaleheight = windowaspect / targetaspect;
        }
        else
        {
            scaleheight = targetaspect / windowaspect;
        }
        return scaleheight;
    }

    public override void Stop() {
        if (uniWebView == null) return;
        uniWebView.Stop();
        uniWebView.Hide();
    }

    public override void Close()
    {
        if (uniWebView == null) return;
        Destroy(uniWebView);

        uniWebView.OnLoadComplete -= OnLoadComplete;
        uniWebView.OnReceivedMessage -= OnReceivedMessage;
        uniWebView.OnWebViewShouldClose -= OnWebViewShouldClose;

        uniWebView = null;
    }

    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            webView.Show();
        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
        }
    }

    // Let us know the message from webview.
    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log(message.rawMessage);

        receivedMessageEvent(message);
    }

    private bool OnWebViewShouldClose(UniWebView webView)
    {
        // Only the view this object holds is released, and returning true lets that view close.
        if (uniWebView == webView)
        {
            webViewShouldCloseEvent();
            uniWebView = null;
            return true;
        }

        return false;
    }
}
