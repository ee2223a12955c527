// Stand-in for NGUI: widgets that keep their state (label text, sprite, colour, size, depth) and panels that clip by region; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	/// <summary>Size in pixels; NGUI keeps at least 2.</summary>
	public int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }

	public int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }

	/// <summary>Draw order inside the panel (higher is in front).</summary>
	public int depth { get { return mDepth; } set { mDepth = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] protected string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
	}

	[SerializeField] protected Type mType = Type.Simple;

	public Type type { get { return mType; } set { mType = value; } }
}

public class UI2DSprite : UIBasicSprite
{
	[SerializeField] protected Sprite mSprite;

	/// <summary>Sprite to switch to on the next Update (null cancels a pending switch).</summary>
	public Sprite nextSprite;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }

	protected virtual void Update ()
	{
		if (nextSprite != null)
		{
			if (nextSprite != mSprite) sprite2D = nextSprite;
			nextSprite = null;
		}
	}

	/// <summary>Sizes the widget to the pixel size of the sprite it shows (a pending nextSprite first).</summary>
	public void MakePixelPerfect ()
	{
		Sprite sp = nextSprite != null ? nextSprite : mSprite;
		if (sp == null || sp.texture == null) return;
		width = sp.texture.width;
		height = sp.texture.height;
	}
}

public class UITexture : UIBasicSprite
{
}

public class UIPanel : MonoBehaviour
{
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Vector4 mClipRange;
	[SerializeField] protected Vector2 mClipOffset;

	/// <summary>Draw order among panels (higher is in front).</summary>
	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>Clip window in panel space: x, y = centre, z, w = size. A zero size means no clipping.</summary>
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	/// <summary>Shift of the clip window, moved by a scroll view as its contents scroll.</summary>
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	public bool IsVisible (Vector3 worldPos)
	{
		if (mClipRange.z <= 0f || mClipRange.w <= 0f) return true;
		Vector3 pos = transform.InverseTransformPoint(worldPos);
		float cx = mClipRange.x + mClipOffset.x;
		float cy = mClipRange.y + mClipOffset.y;
		float hw = mClipRange.z * 0.5f;
		float hh = mClipRange.w * 0.5f;
		return pos.x >= cx - hw && pos.x <= cx + hw && pos.y >= cy - hh && pos.y <= cy + hh;
	}
}

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}
}
