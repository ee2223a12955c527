// Stand-in for the Unity engine: Input fed by the host (mouse and one touch), orthographic cameras, box colliders and ray tests against them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// The host queues pointer events; each frame takes the moves up to the next press or release,
	// so a press and a release always fall in different frames (Began, then Ended one frame later).
	public static class Input
	{
		struct PointerEvent
		{
			public int kind; // 0 move, 1 down, 2 up
			public Vector2 position;
		}

		static readonly Queue<PointerEvent> queue = new Queue<PointerEvent>();
		static Vector2 _position;
		static bool _pressed;
		static bool _down;
		static bool _up;
		static TouchPhase _phase;

		internal static void Queue(int kind, Vector2 position) { queue.Enqueue(new PointerEvent() { kind = kind, position = position }); }

		internal static void Clear()
		{
			queue.Clear();
			_position = Vector2.zero;
			_pressed = _down = _up = false;
		}

		internal static void NextFrame()
		{
			Vector2 before = _position;
			_down = _up = false;
			while (queue.Count > 0)
			{
				PointerEvent e = queue.Dequeue();
				if (e.kind != 2) _position = e.position;
				if (e.kind == 1 && !_pressed) { _pressed = _down = true; break; }
				if (e.kind == 2 && _pressed) { _pressed = false; _up = true; break; }
			}
			_phase = _down ? TouchPhase.Began : _up ? TouchPhase.Ended : (_position - before).magnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
		}

		public static Vector3 mousePosition { get { return _position; } }
		public static bool GetMouseButton(int button) { return button == 0 && _pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }

		public static int touchCount { get { return _pressed || _up ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new UnityException("Index out of bounds.");
			return new Touch() { position = _position, phase = _phase };
		}

		public static Touch[] touches
		{
			get { return touchCount == 0 ? new Touch[0] : new Touch[] { GetTouch(0) }; }
		}
	}

	// Orthographic only: orthographicSize is half the view height in world units, the ray runs along the camera's +z.
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// The first active camera tagged "MainCamera", else the first active camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Behaviour b in EngineHost.behaviours)
				{
					Camera c = b as Camera;
					if ((object)c == null || !c.onEnabled) continue;
					if (c.go.tag == "MainCamera") return c;
					if ((object)first == null) first = c;
				}
				return first;
			}
		}

		Vector2 HalfSize
		{
			get
			{
				float aspect = rect.width * Screen.width / (rect.height * Screen.height);
				return new Vector2(orthographicSize * aspect, orthographicSize);
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfSize;
			float x = ((position.x - rect.x * Screen.width) / (rect.width * Screen.width) * 2f - 1f) * half.x;
			float y = ((position.y - rect.y * Screen.height) / (rect.height * Screen.height) * 2f - 1f) * half.y;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector2 half = HalfSize;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = rect.x * Screen.width + (local.x / half.x + 1f) * 0.5f * rect.width * Screen.width;
			float y = rect.y * Screen.height + (local.y / half.y + 1f) * 0.5f * rect.height * Screen.height;
			return new Vector3(x, y, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	// Hit tests use the collider's world box (no rotation); a plain Collider is a point at its transform.
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		// The world box.
		public Bounds bounds { get { return WorldBounds(); } }

		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }

		internal bool Hittable { get { return !destroyed && enabled && go.activeInHierarchy && !go.IsPrefab; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float distance;
			if (!Hittable || !Intersect(ray, maxDistance, out distance)) return false;
			hitInfo.collider = this;
			hitInfo.distance = distance;
			hitInfo.point = ray.origin + ray.direction * distance;
			return true;
		}

		// Slab test of the ray against the box, distances 0..maxDistance.
		internal bool Intersect(Ray ray, float maxDistance, out float distance)
		{
			Bounds box = bounds;
			Vector3 min = box.min, max = box.max;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			const float eps = 1e-4f;
			float near = 0f, far = maxDistance;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] - eps || o[i] > hi[i] + eps) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
				if (near > far + eps) return false;
			}
			distance = near;
			return true;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override Bounds WorldBounds()
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale);
			return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
		}
	}

	// No physics runs here, so no collision is ever reported.
	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics
	{
		// The nearest hittable collider on a layer in layerMask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (Collider c in EngineHost.colliders)
			{
				RaycastHit h;
				if ((layerMask & (1 << c.go.layer)) == 0 || !c.Raycast(ray, out h, distance)) continue;
				if (!hit || h.distance < hitInfo.distance) hitInfo = h;
				hit = true;
			}
			return hit;
		}
	}
}
