// Stand-in for the Live2D Cubism 2 SDK (namespace live2d): models load but keep no parameters and draw nothing; motions take their length from .mtn text and report when started.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace live2d
{
	public class Live2D {
		static bool initialized;

		public static void init() {
			if (!initialized) EngineHost.Report("live2d", "init");
			initialized = true;
		}
	}

	public class UtSystem {
		// Engine time, so runs are repeatable.
		public static long getUserTimeMSec() { return (long)(Time.time * 1000); }
	}

	// Nothing is drawn, so parameters, textures and matrix are not kept.
	public class ALive2DModel {
		// A moc carries its canvas size in binary form that is not read here; this is the stand-in's canvas.
		public const float CANVAS_SIZE = 1024f;

		public float getCanvasWidth() { return CANVAS_SIZE; }
		public float getCanvasHeight() { return CANVAS_SIZE; }
		public void setParamFloat(string paramID, float value) { }
		public void update() { }
	}

	public class Live2DModelUnity : ALive2DModel {
		public static Live2DModelUnity loadModel(byte[] buf) {
			EngineHost.Report("live2d", "loadModel " + (buf == null ? 0 : buf.Length) + " bytes");
			return new Live2DModelUnity();
		}

		public void setRenderMode(int mode) { }
		public void setTexture(int no, Texture2D texture) { }
		public void setMatrix(Matrix4x4 m) { }
		public void draw() { }
	}

	public class AMotion {
		protected bool loop;
		protected int durationMSec;

		public void setLoop(bool loop) { this.loop = loop; }
		internal bool isLoop() { return loop; }
		public int getDurationMSec() { return durationMSec; }
	}

	public class Live2DMotion : AMotion {
		// .mtn text: "$fps=30" and "PARAM_ID=v0,v1,..." lines, "#" comments; the longest curve sets the length.
		public static Live2DMotion loadMotion(byte[] buf) {
			Live2DMotion m = new Live2DMotion();
			float fps = 30f;
			int frames = 0;
			string text = buf == null ? "" : Encoding.UTF8.GetString(buf);
			foreach (string raw in text.Split('\n')) {
				string line = raw.Trim();
				int eq = line.IndexOf('=');
				if (eq <= 0 || line.StartsWith("#")) continue;
				string key = line.Substring(0, eq).Trim(), val = line.Substring(eq + 1);
				if (key == "$fps") { float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out fps); continue; }
				if (key.StartsWith("$")) continue;
				int values = 0;
				foreach (string s in val.Split(',')) {
					float f;
					if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values++;
				}
				frames = Math.Max(frames, values);
			}
			if (fps <= 0) fps = 30f;
			m.durationMSec = (int)(frames * 1000 / fps);
			return m;
		}
	}

	public class MotionQueueManager {
		AMotion current;
		long startMSec;
		int lastID;

		public int startMotion(AMotion motion, bool autoDelete) {
			current = motion;
			startMSec = UtSystem.getUserTimeMSec();
			EngineHost.Report("live2d", "startMotion " + motion.getDurationMSec() + " ms" + (motion.isLoop() ? " loop" : ""));
			return ++lastID;
		}

		public bool isFinished() {
			return current == null || (!current.isLoop() && UtSystem.getUserTimeMSec() - startMSec >= current.getDurationMSec());
		}

		public bool updateParam(ALive2DModel model) { return current != null; }
	}

	public class EyeBlinkMotion {
		public void setParam(ALive2DModel model) { }
	}
}
