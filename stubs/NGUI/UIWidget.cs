// Stand-in for NGUI's UIWidget: size, colour and anchoring of a UI element; nothing is drawn.
// UI world units are screen pixels, the screen centre at world (0, 0).
using System;
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected Color mColor = Color.white;

	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public Color color { get { return mColor; } set { mColor = value; } }

	// Without an atlas a sprite has no size of its own, so it keeps its size.
	public virtual void MakePixelPerfect() {}

	// NGUI's rule per anchored edge: lerp(target's min edge, target's max edge, relative) + absolute.
	// Edges whose anchor has no target stay where they are.
	protected override void OnAnchor()
	{
		Vector3 p = transform.position;
		Vector3 s = transform.lossyScale;
		float w = mWidth * s.x * 0.5f, h = mHeight * s.y * 0.5f;
		float l = Edge(leftAnchor, true, p.x - w), r = Edge(rightAnchor, true, p.x + w);
		float b = Edge(bottomAnchor, false, p.y - h), t = Edge(topAnchor, false, p.y + h);
		mWidth = Math.Max(2, (int)Math.Round((r - l) / s.x));
		mHeight = Math.Max(2, (int)Math.Round((t - b) / s.y));
		transform.position = new Vector3((l + r) * 0.5f, (b + t) * 0.5f, p.z);
	}

	static float Edge(AnchorPoint a, bool horizontal, float current)
	{
		if (a == null || a.target == null) return current;
		UIWidget w = a.target.GetComponent<UIWidget>();
		float centre = 0f, half = (horizontal ? Screen.width : Screen.height) * 0.5f;
		if (w != null)
		{
			Vector3 p = a.target.position, s = a.target.lossyScale;
			centre = horizontal ? p.x : p.y;
			half = horizontal ? w.mWidth * s.x * 0.5f : w.mHeight * s.y * 0.5f;
		}
		return centre - half + 2f * half * a.relative + a.absolute;
	}

	// Whether a screen point lies in this widget's screen rectangle.
	internal bool Contains(Vector3 screenPos)
	{
		Vector3 p = transform.position, s = transform.lossyScale;
		float dx = screenPos.x - Screen.width * 0.5f - p.x, dy = screenPos.y - Screen.height * 0.5f - p.y;
		return Math.Abs(dx) <= mWidth * Math.Abs(s.x) * 0.5f && Math.Abs(dy) <= mHeight * Math.Abs(s.y) * 0.5f;
	}
}
