// Stand-in for NGUI's UIButton: its normal sprite name, shown on the button's own UISprite.
using UnityEngine;

public class UIButton : UIWidgetContainer
{
	[SerializeField] string mNormalSprite = "";

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}
}
