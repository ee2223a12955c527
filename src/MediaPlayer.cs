/*
 * Wraps MediaPlayerCtrl. Play seeks to 0 and raises isPlay, and Update keeps calling the control's
 * Play until the seek position moves past 0. It then reads the duration and times playback itself
 * with deltaTime. IsEnd turns true once that timer reaches the duration, so the end is judged by
 * frame time, not reported by the control.
 */
using UnityEngine;

public class MediaPlayer : MonoBehaviour {

	/// <summary>
	/// MediaPlayerCtrl.
	/// </summary>
	public MediaPlayerCtrl mediaPlayerCtrl;

	/// <summary>
	/// Renderer.
	/// </summary>
	public Renderer renderer;

	/// <summary>
	/// 動画の再生時間を保持する.
	/// </summary>
	private float currentDuration;

	/// <summary>
	/// 最大再生時間
	/// </summary>
	private int maxDuration;

	private bool isPlay = false;
	private bool isEnd;
	private float volume = 1.0f;


	void Start()
	{
		renderer.material.mainTexture = mediaPlayerCtrl.GetVideoTexture();
	}
	
	void Update()
	{
		if( isPlay )
		{
			// This repeats every frame until playback has actually moved, because the duration is
			// only read after that.
			mediaPlayerCtrl.Play();

			if( mediaPlayerCtrl.GetSeekPosition() > 0 )
			{
				isEnd = false;
				currentDuration = 0;
				maxDuration = mediaPlayerCtrl.GetDuration();

				isPlay = false;
			}
		}

		mediaPlayerCtrl.SetVolume(volume);

		// The duration is in milliseconds; for example, 90500 gives 90.5 seconds. Before the first
		// start maxDuration is 0, so the timer stays idle.
		float duration = maxDuration / 1000.0f;
		if(currentDuration < duration )
		{
			currentDuration += Time.deltaTime;
			if(currentDuration >= duration )
			{
				currentDuration = duration;
				isEnd = true;
			}
		}
	}

	void OnGUI()
	{
		if(GUI.Button(new Rect(-10,0,0,0),""))
		{
		}
	}

	public bool IsEnd
	{
		get{
			return isEnd;
		}
	}

	public bool IsLoop
	{
		set{
			this.mediaPlayerCtrl.m_bLoop = value;
		}
		get{
			return this.mediaPlayerCtrl.m_bLoop;
		}
	}

	public void Load(string fileName)
	{
		this.mediaPlayerCtrl.Load(fileName);
	}

	public void Unload()
	{
		this.mediaPlayerCtrl.UnLoad();
	}

	public void Play()
	{
		this.isPlay = true;
		this.mediaPlayerCtrl.SeekTo(0);
	}

	public int Volume
	{
		set{
			// Scales by one hundredth, so 50 becomes 0.5; Update applies the value to the control
			// every frame.
			this.volume = value / 100.0f;
		}
	}

}
