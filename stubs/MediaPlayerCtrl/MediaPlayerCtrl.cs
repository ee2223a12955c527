// Stand-in for the MediaPlayerCtrl movie plug-in: a loaded movie shows a blank texture, its position runs with the engine clock to a fixed length, and load, play and end are reported.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour {
	// No file is decoded, so every movie lasts this long.
	public const int STAND_IN_DURATION_MS = 3000;

	public bool m_bLoop = false;
	string fileName;
	Texture2D videoTexture;
	float positionMS;
	bool playing;

	public void Load(string strFileName) {
		fileName = strFileName; positionMS = 0; playing = false;
		EngineHost.Report("mediaplayer", "load " + strFileName);
	}

	public void UnLoad() {
		if (fileName != null) EngineHost.Report("mediaplayer", "unload " + fileName);
		fileName = null; playing = false;
	}

	public void Play() {
		if (fileName != null && !playing) EngineHost.Report("mediaplayer", "play " + fileName);
		playing = fileName != null;
	}

	public void SeekTo(int iSeek) { positionMS = Mathf.Clamp(iSeek, 0, GetDuration()); }
	public int GetSeekPosition() { return (int)positionMS; }
	public int GetDuration() { return fileName == null ? 0 : STAND_IN_DURATION_MS; }
	public void SetVolume(float fVolume) { }

	public Texture2D GetVideoTexture() {
		if (videoTexture == null) videoTexture = new Texture2D(16, 16);
		return videoTexture;
	}

	void Update() {
		if (!playing) return;
		positionMS += Time.deltaTime * 1000f;
		if (positionMS < STAND_IN_DURATION_MS) return;
		EngineHost.Report("mediaplayer", "end " + fileName);
		if (m_bLoop) positionMS = 0; else { positionMS = STAND_IN_DURATION_MS; playing = false; }
	}
}
