// Stand-in for the Live2D framework types (namespace live2d.framework) that src/live2d does not hold: the drag target point follows its target with bounded speed, as the framework's does.
using System;
using live2d;

namespace live2d.framework
{
	public interface IPlatformManager { }

	public class L2DPhysics { }

	public class L2DTargetPoint {
		const int FRAME_RATE = 30;
		float faceTargetX, faceTargetY, faceX, faceY, faceVX, faceVY;
		long lastTimeMSec = -1;

		public void Set(float x, float y) { faceTargetX = x; faceTargetY = y; }
		public float getX() { return faceX; }
		public float getY() { return faceY; }

		public void update() {
			const float TIME_TO_MAX_SPEED = 0.15f, MAX_V = 40f / 7.5f / FRAME_RATE;
			long now = UtSystem.getUserTimeMSec();
			if (lastTimeMSec < 0) { lastTimeMSec = now; return; }
			float weight = (now - lastTimeMSec) * FRAME_RATE / 1000f;
			lastTimeMSec = now;
			float maxA = weight * MAX_V / (TIME_TO_MAX_SPEED * FRAME_RATE);
			float dx = faceTargetX - faceX, dy = faceTargetY - faceY;
			if (dx == 0 && dy == 0) return;
			float d = (float)Math.Sqrt(dx * dx + dy * dy);
			float ax = MAX_V * dx / d - faceVX, ay = MAX_V * dy / d - faceVY;
			float a = (float)Math.Sqrt(ax * ax + ay * ay);
			if (a > maxA) { ax *= maxA / a; ay *= maxA / a; }
			faceVX += ax; faceVY += ay;
			// Slow down near the target so as not to overshoot it.
			float maxV = 0.5f * ((float)Math.Sqrt(maxA * maxA + 16 * maxA * d - 8 * maxA * d) - maxA);
			float v = (float)Math.Sqrt(faceVX * faceVX + faceVY * faceVY);
			if (v > maxV) { faceVX *= maxV / v; faceVY *= maxV / v; }
			faceX += faceVX; faceY += faceVY;
		}
	}
}
