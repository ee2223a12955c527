/*
 * Controls one entry of the shared VTP.videoTextures list, chosen by videoInstanceIndex, which is
 * 0 unless set because nothing here assigns it. Load puts the file path under "/StreamingAssets/"
 * and loads the video. IsEnd reports the end once the playback time reaches the duration.
 */
using UnityEngine;
using Live2D.Live2DMediaViewer;

public class VideoTexturePlayer : MonoBehaviour {

	int videoInstanceIndex;

	public bool IsEnd
	{
		get{
			VideoTexture vt = (VideoTexture)VTP.videoTextures[videoInstanceIndex];
			if ( vt != null && vt.IsVideoLoaded )
			{
				if ( vt.VideoTime >= vt.VideoDuration )
				{
					// Reading IsEnd has side effects: every time it sees the end, it pauses the
					// video and calls videoEnded.
					vt.IsPaused = true;
					vt.videoEnded();
					return true;
				}
			}
			return false;
		}
	}

	public void IsPaused(bool isPaused)
	{
		VideoTexture vt = (VideoTexture)VTP.videoTextures[videoInstanceIndex];
		if ( vt != null )
		{
			vt.IsPaused = isPaused;
		}
	}

	public void Load(string fileName)
	{
		VideoTexture vt = (VideoTexture)VTP.videoTextures[videoInstanceIndex];
		vt.videoPaths[videoInstanceIndex] = "/StreamingAssets/" + fileName;
		vt.load();
	}

	void Destroy()
	{
		VideoTexture vt = (VideoTexture)VTP.videoTextures[videoInstanceIndex];
		if ( vt != null )
		{
			vt.IsPaused = true;
			vt.videoEnded();
			vt.OnDestroy();
		}
	}

	public int Volume
	{
		set{
			VideoTexture vt = (VideoTexture)VTP.videoTextures[videoInstanceIndex];
			if ( vt != null )
			{
				// Scales by one hundredth, so 100 becomes 1.0.
				vt.VideoVolume = value / 100.0f;
			}
		}
	}
}
