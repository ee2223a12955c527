// Stand-in for the UniWebView plug-in (1.x/2.x event API): loads nothing, reports the URL and each show/hide, raises OnLoadComplete, and closes when the native side reports the view done.
using System;
using UnityEngine;

public class UniWebViewEdgeInsets {
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
		top = aTop; left = aLeft; bottom = aBottom; right = aRight;
	}

	public override string ToString() { return "(" + top + "," + left + "," + bottom + "," + right + ")"; }
}

// No page sends messages here, so none is ever made.
public struct UniWebViewMessage {
	public string rawMessage { get; private set; }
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

	// The entry point the native side calls by message when the user closes the view
	// (back button; host and tests send it with SendMessage("WebViewDone")).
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
