// Stand-in for the video-texture plug-in (namespace Live2D.Live2DMediaViewer): a loaded video plays nothing, its time runs with the engine clock to a fixed length, and load and end are reported.
using System.Collections;
using UnityEngine;

namespace Live2D.Live2DMediaViewer
{
	public class VTP {
		// Every live VideoTexture, in the order they woke.
		public static ArrayList videoTextures = new ArrayList();
	}

	public class VideoTexture : MonoBehaviour {
		// No file is decoded, so every video lasts this long.
		public const float STAND_IN_DURATION = 3f;

		public string[] videoPaths = new string[1];
		float time;
		bool loaded, paused, ended;

		public bool IsVideoLoaded { get { return loaded; } }
		public bool IsPaused { set { paused = value; } }
		public float VideoTime { get { return time; } }
		public float VideoDuration { get { return loaded ? STAND_IN_DURATION : 0f; } }
		public float VideoVolume { get; set; }

		void Awake() { VTP.videoTextures.Add(this); }

		void Update() {
			if (loaded && !paused) time = System.Math.Min(time + Time.deltaTime, VideoDuration);
		}

		public void load() {
			loaded = true; time = 0f; ended = false;
			EngineHost.Report("video", "load " + string.Join(",", videoPaths));
		}

		public void videoEnded() {
			if (!ended) EngineHost.Report("video", "end at " + time + " s");
			ended = true;
		}

		public void OnDestroy() { VTP.videoTextures.Remove(this); }
	}
}
