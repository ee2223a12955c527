/*
 * On screens taller than 1.5 times their width, letterboxes the camera to that ratio and centres
 * it vertically, then removes this component.
 */
using UnityEngine;

public class SingleCamera : MonoBehaviour {
	// Use this for initialization
	void Awake ()
	{
		Camera _camera = gameObject.GetComponent<Camera> ();

        // 横縦中央寄せ
		float HORIZONTAL_SIZE = 1.5f;
		float VERTICAL_SIZE = (float)Screen.height / (float)Screen.width;

		if (HORIZONTAL_SIZE <= VERTICAL_SIZE) {
			// 縦からはみ出してるとき
			float height = HORIZONTAL_SIZE / VERTICAL_SIZE;

			_camera.rect = new Rect(0, (1 - height)*0.5f, 1, height);
		}
        Destroy(this);
	}
}
