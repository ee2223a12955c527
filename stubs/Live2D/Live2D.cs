// Stand-in for the Live2D Cubism 2 SDK (namespace live2d): models load and keep their parameters but draw nothing; motions are read from .mtn text and report when started.
using System;
using System.Collections.Generic;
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

	public class ALive2DModel {
		// A moc carries its canvas size in binary form that is not read here; this is the stand-in's canvas.
		public const float CANVAS_SIZE = 1024f;
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public float getCanvasWidth() { return CANVAS_SIZE; }
		public float getCanvasHeight() { return CANVAS_SIZE; }
		public void setParamFloat(string paramID, float value) { parameters[paramID] = value; }
		public void update() { }
	}

	public class Live2DModelUnity : ALive2DModel {
		readonly Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();
		Matrix4x4 matrix;
		int renderMode;

		public static Live2DModelUnity loadModel(byte[] buf) {
			EngineHost.Report("live2d", "loadModel " + (buf == null ? 0 : buf.Length) + " bytes");
			return new Live2DModelUnity();
		}

		public void setRenderMode(int mode) { renderMode = mode; }
		public void setTexture(int no, Texture2D texture) { textures[no] = texture; }
		public void setMatrix(Matrix4x4 m) { matrix = m; }
		public void draw() { }
	}

	public class AMotion {
		protected bool loop;
		protected int durationMSec;

		public void setLoop(bool loop) { this.loop = loop; }
		internal bool isLoop() { return loop; }
		public int getDurationMSec() { return durationMSec; }
		internal virtual void apply(ALive2DModel model, long timeMSec) { }
	}

	public class Live2DMotion : AMotion {
		float fps = 30f;
		readonly Dictionary<string, float[]> curves = new Dictionary<string, float[]>();
		int frames;

		// .mtn text: "$fps=30" and "PARAM_ID=v0,v1,..." lines, "#" comments.
		public static Live2DMotion loadMotion(byte[] buf) {
			Live2DMotion m = new Live2DMotion();
			string text = buf == null ? "" : Encoding.UTF8.GetString(buf);
			foreach (string raw in text.Split('\n')) {
				string line = raw.Trim();
				int eq = line.IndexOf('=');
				if (eq <= 0 || line.StartsWith("#")) continue;
				string key = line.Substring(0, eq).Trim(), val = line.Substring(eq + 1);
				if (key == "$fps") { float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out m.fps); continue; }
				if (key.StartsWith("$")) continue;
				List<float> values = new List<float>();
				foreach (string s in val.Split(',')) {
					float f;
					if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values.Add(f);
				}
				m.curves[key] = values.ToArray();
				m.frames = Math.Max(m.frames, values.Count);
			}
			if (m.fps <= 0) m.fps = 30f;
			m.durationMSec = (int)(m.frames * 1000 / m.fps);
			return m;
		}

		internal override void apply(ALive2DModel model, long timeMSec) {
			if (frames == 0) return;
			int frame = (int)(timeMSec * fps / 1000);
			frame = loop ? frame % frames : Math.Min(frame, frames - 1);
			foreach (KeyValuePair<string, float[]> c in curves) {
				if (c.Value.Length > 0) model.setParamFloat(c.Key, c.Value[Math.Min(frame, c.Value.Length - 1)]);
			}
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

		public bool updateParam(ALive2DModel model) {
			if (current == null) return false;
			current.apply(model, UtSystem.getUserTimeMSec() - startMSec);
			return true;
		}
	}

	public class EyeBlinkMotion {
		// Closes in 100 ms, stays shut 50 ms, opens in 150 ms, once every 4 s.
		public void setParam(ALive2DModel model) {
			long t = UtSystem.getUserTimeMSec() % 4000;
			float open = t < 100 ? 1 - t / 100f : t < 150 ? 0f : t < 300 ? (t - 150) / 150f : 1f;
			model.setParamFloat("PARAM_EYE_L_OPEN", open);
			model.setParamFloat("PARAM_EYE_R_OPEN", open);
		}
	}
}
