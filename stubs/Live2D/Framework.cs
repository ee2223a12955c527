// Stand-in for the Live2D framework types (namespace live2d.framework) that src/live2d does not hold: the drag target point steps toward its target, a bounded step per update.
using System;

namespace live2d.framework
{
	public interface IPlatformManager { }

	public class L2DPhysics { }

	public class L2DTargetPoint {
		// The farthest the face moves per update: the callers' targets span -1..1, so it crosses them in ten updates.
		const float MAX_STEP = 0.2f;
		float faceTargetX, faceTargetY, faceX, faceY;

		public void Set(float x, float y) { faceTargetX = x; faceTargetY = y; }
		public float getX() { return faceX; }
		public float getY() { return faceY; }

		public void update() {
			float dx = faceTargetX - faceX, dy = faceTargetY - faceY;
			float d = (float)Math.Sqrt(dx * dx + dy * dy);
			float step = d > MAX_STEP ? MAX_STEP / d : 1f;
			faceX += dx * step;
			faceY += dy * step;
		}
	}
}
