// Stand-in for NGUI: button, input field, slider, scroll view dragged by its rows, grid and centring; the host sets values and ends drags through value / OnPress.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIInput : MonoBehaviour
{
	[SerializeField] protected string mValue = "";
	[SerializeField] protected string mDefaultText = "";

	/// <summary>The typed text.</summary>
	public string value { get { return mValue; } set { mValue = value ?? ""; } }

	/// <summary>Text shown while nothing is typed.</summary>
	public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; } }
}

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished ();

	public OnDragFinished onDragFinished;

	[SerializeField] protected float mValue = 1f;

	/// <summary>0 to 1.</summary>
	public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar
{
	/// <summary>The press that NGUI's camera sends: releasing ends the drag and runs onDragFinished.</summary>
	public void OnPress (bool isPressed)
	{
		if (!isPressed && onDragFinished != null) onDragFinished();
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>The panel on the same object, which clips the contents.</summary>
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>Scrolls the contents by relative; the clip window stays where it was on screen.</summary>
	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = panel;
		if (p == null) return;
		Vector2 offset = p.clipOffset;
		offset.x -= relative.x;
		offset.y -= relative.y;
		p.clipOffset = offset;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	/// <summary>The scroll view that dragging this object scrolls; the nearest one above if not set.</summary>
	public UIScrollView scrollView;

	bool mPressed;
	Vector3 mLastPos;

	protected virtual void Start ()
	{
		if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
	}

	/// <summary>
	/// What NGUI's camera sends: a press on this object's collider (the nearest under the pointer) starts a drag,
	/// and until the release the scroll view moves as far as the pointer does (NGUI units are screen pixels).
	/// </summary>
	void Update ()
	{
		if (Input.GetMouseButtonDown(0)) mPressed = UnderPointer();
		else if (!Input.GetMouseButton(0)) mPressed = false;
		else if (mPressed && scrollView != null) scrollView.MoveRelative(Input.mousePosition - mLastPos);
		mLastPos = Input.mousePosition;
	}

	bool UnderPointer ()
	{
		Collider col = GetComponent<Collider>();
		Camera cam = Camera.main;
		RaycastHit hit;
		return col != null && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, -1) && hit.collider == col;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	/// <summary>Scrolls the scroll view above so that the active child nearest the clip centre sits on it.</summary>
	public void Recenter ()
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (sv == null || sv.panel == null) return;
		UIPanel panel = sv.panel;
		Vector4 region = panel.baseClipRegion;
		Vector2 offset = panel.clipOffset;
		Vector3 center = new Vector3(region.x + offset.x, region.y + offset.y, 0f);

		bool found = false;
		float min = float.MaxValue;
		Vector3 best = center;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy) continue;
			Vector3 pos = panel.transform.InverseTransformPoint(child.position);
			float dx = pos.x - center.x;
			float dy = pos.y - center.y;
			float dist = dx * dx + dy * dy;
			if (dist < min)
			{
				min = dist;
				best = pos;
				found = true;
			}
		}
		if (!found) return;
		sv.MoveRelative(new Vector3(center.x - best.x, center.y - best.y, 0f));
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells per line before wrapping; 0 means one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	protected virtual void Start ()
	{
		Reposition();
	}

	/// <summary>Puts the active children on the grid: right along a line, down to the next line (local positions, z kept).</summary>
	public void Reposition ()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ?
				new Vector3(cellWidth * x, -cellHeight * y, z) :
				new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
