// Stand-in for NGUI's UILabel: keeps the text and font; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] Font mTrueTypeFont;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }
}
