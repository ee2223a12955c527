// Stand-in for the Live2D Cubism 2 SDK (namespace live2d): models load but keep no parameters and draw nothing; motions last no time and report when started.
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

		public void setLoop(bool loop) { this.loop = loop; }
		internal bool isLoop() { return loop; }
		// Motions come from blank placeholders, so no curve is read: a motion lasts no time.
		public int getDurationMSec() { return 0; }
	}

	public class Live2DMotion : AMotion {
		public static Live2DMotion loadMotion(byte[] buf) { return new Live2DMotion(); }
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
