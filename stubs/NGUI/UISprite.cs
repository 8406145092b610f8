// Stand-ins for NGUI's UIBasicSprite, UISprite and UITexture: the sprite name and texture are kept; nothing is drawn.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName = "";

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	// Takes the texture's size, as NGUI does.
	public override void MakePixelPerfect()
	{
		if (mTexture == null) return;
		mWidth = mTexture.width;
		mHeight = mTexture.height;
	}
}
