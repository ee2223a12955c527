using UnityEngine;

/// <summary>
/// Wraps the device's first webcam as a WebCamTexture shown on this object's renderer. init must
/// run before play, pause or getWebcamTexture, and the stream is stopped when the object is
/// destroyed.
/// </summary>
public class CameraTexture:MonoBehaviour
{

	private WebCamTexture webcamTexture;

	public void init ()
	{
		WebCamDevice[] devices = WebCamTexture.devices;
		if (devices.Length > 0) {
			// Requests 600 by 800 at 5 fps from the first device, and turns the object a further
			// 90 degrees about z.
			webcamTexture = new WebCamTexture (devices[0].name, 600, 800, 5);
			var transRo = transform.localRotation.eulerAngles;
			transform.localRotation = Quaternion.Euler (transRo.x, transRo.y, transRo.z - 90);

			webcamTexture.Play ();

			Debug.Log ("DEV: webcamTexture.Play ();");

		} else {
			Debug.LogWarning ("DEV: WebCamTexture.devices.Length == 0");
			// With no camera, init throws rather than leaving webcamTexture null.
			throw new UnityException ("カメラは見つけられない。");
		}

		// debug
		renderer.material.mainTexture = webcamTexture;
	}




	void OnDestroy ()
	{
		// The texture's bool conversion skips Stop when init never created it.
		if (webcamTexture) {
			webcamTexture.Stop ();
		}
	}

	/// <summary>
	/// Binds the webcam to the material again, in case debugBindTexture replaced it.
	/// </summary>
	public void play() {
		renderer.material.mainTexture = webcamTexture;
		webcamTexture.Play();
	}
	
	public void pause() {
		webcamTexture.Pause();
	}

	/**
     * 撮影して,WebCamTexture型を返す
     */
	public WebCamTexture getWebcamTexture ()
	{
		if (webcamTexture == null) {
			Debug.LogWarning ("DEV: webcamTexture == null");
		}
		return webcamTexture;
	}


	/**
	 * カメラTextureをセッティングしていない状態で、ピクセルを直接貼って見た目を確かめるデバッグ用。
	 */
	public void debugBindTexture (ref Color32[] pixels, int width, int height)
	{
		Texture2D texture = new Texture2D (width, height);
		
		texture.SetPixels32 (pixels);
		texture.Apply ();

		renderer.material.mainTexture = texture;
	}
	
}
