// Stand-in for the UniWebView plug-in (1.x/2.x event API): loads nothing, reports the URL and each show/hide, raises OnLoadComplete, and closes on a close message or when the native side reports the view done.
using System;
using UnityEngine;

public class UniWebViewEdgeInsets {
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
		top = aTop; left = aLeft; bottom = aBottom; right = aRight;
	}

	public override string ToString() { return "(" + top + "," + left + "," + bottom + "," + right + ")"; }
}

public struct UniWebViewMessage {
	public string rawMessage { get; private set; }

	public UniWebViewMessage(string rawMessage) : this() { this.rawMessage = rawMessage; }
}

public class UniWebView : MonoBehaviour {
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	public void Load() {
		EngineHost.Report("webview", "load " + url + " insets " + insets);
		Uri uri;
		bool ok = Uri.TryCreate(url, UriKind.Absolute, out uri);
		if (OnLoadComplete != null) OnLoadComplete(this, ok, ok ? null : "bad url: " + url);
	}

	public void Show() { EngineHost.Report("webview", "show " + url); }
	public void Hide() { EngineHost.Report("webview", "hide " + url); }
	public void Stop() { EngineHost.Report("webview", "stop " + url); }

	// Entry points the native side calls by message: a page message "uniwebview://..." and the
	// user's close (back button; host and tests send it with SendMessage("WebViewDone")).
	void ReceivedMessage(string rawMessage) {
		if (OnReceivedMessage != null) OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
		if (rawMessage == "uniwebview://close") WebViewDone();
	}

	void WebViewDone() {
		if (OnWebViewShouldClose == null || OnWebViewShouldClose(this)) {
			EngineHost.Report("webview", "close " + url);
			Destroy(this);
		}
	}
}

public class UniWebDemo : MonoBehaviour {
	public void ShowAlertInWebview(float time, bool first) {
		EngineHost.Report("webview", "alert: hit after " + time + " s" + (first ? " (first)" : ""));
	}
}
