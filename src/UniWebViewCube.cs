/*
 * On each collision with an object named Target, this reports the seconds since Start to the
 * demo's web view, along with whether this is the first such hit.
 */
using UnityEngine;

public class UniWebViewCube : MonoBehaviour {

    public UniWebDemo webViewDemo;
    private float startTime;
    private bool firstHit = true;

    private void Start()
    {
        startTime = Time.time;
    }

    private void OnCollisionEnter(Collision col) {
        if (col.gameObject.name == "Target") {
            webViewDemo.ShowAlertInWebview((Time.time - startTime), firstHit);
            firstHit = false;
        }
    }
}
