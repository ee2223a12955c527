/*
 * Base type for web viewers, with no-op Load, Stop and Close that subclasses override. Its events
 * wrap protected delegates that start as empty delegates, so subclasses can invoke them without
 * subscribers or a null check.
 */
using System;
using UnityEngine;

public class UniWebViewerBase : MonoBehaviour {

    protected Action<UniWebViewMessage> receivedMessageEvent = delegate { }; // UniWebViewから受け取ったメッセージ
    protected Action webViewShouldCloseEvent = delegate { };
    
    public event Action<UniWebViewMessage> OnReceivedMessage { add { receivedMessageEvent += value; } remove { receivedMessageEvent -= value; } }
    public event Action OnWebViewShouldClose                 { add { webViewShouldCloseEvent += value; } remove { webViewShouldCloseEvent -= value; } }
    
    public virtual void Load(string url, Vector2 position, Vector2 windowSize) {}
    public virtual void Stop() { }
    public virtual void Close() { }
}
