/*
 * Fires the inspector-assigned onAwakeEvent once in Awake, only if it has persistent listeners,
 * and then disables this component.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnAwakeNotifier : MonoBehaviour {

    public UnityEvent onAwakeEvent;

    void Awake()
    {
        if (onAwakeEvent.GetPersistentEventCount() > 0)
        {
            onAwakeEvent.Invoke();
        }
        enabled = false;
    }
}
