/*
 * Captures the screen for thumbnails and sharing. Screenshot crops the central square of the
 * frame, scales it to texW by texH, shows it on texture and keeps its PNG bytes. Save writes those
 * bytes to ObscuredPrefs under a fixed key and Load reads them back onto loadTexture, so Save
 * stores nothing until a Screenshot has run. TwitterShare and NativeShare capture the full screen
 * and hand it to UM_ShareUtility. Every capture waits for WaitForEndOfFrame so that ReadPixels
 * reads a finished frame.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class PoserScreenShot : MonoBehaviour {

	public UITexture	texture;
	public UITexture	loadTexture;
	private byte[] screenshotArray;
	private int texW = 200;
	private int texH = 200;



    // Use this for initialization
    void Start () {
       
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Screenshot()
	{
		StartCoroutine(Snapshot());
	}

	public void Save()
	{
		StartCoroutine(SavePref());
	}

	public void Load() 
	{
		StartCoroutine(LoadPref());
	}

	IEnumerator Snapshot()
	{
		yield return new WaitForEndOfFrame();
		UICamera.mainCamera.enabled = false;
		
		int width = Screen.width;
		int height = Screen.height;
		int rw, rh;

		// Make Squre :: Crop.
		if( width > height )
		{
			// The shorter side sets the square: 1920x1080 gives 1080, so x = 960 - 540 = 420 and y
			// = 0.
			rw = rh = height;
		}
		else
		{
			rw = rh = width;
		}

		int x = width/2 - rw/2;
		int y = height/2 - rh/2;

		Texture2D tex = new Texture2D(rw, rh, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(x, y, rw, rh), 0, 0);
		tex.Apply();
		
        Texture2D resize = ScaleTexture(tex, texW, texH);

        
       

        texture.mainTexture = resize;
		texture.MakePixelPerfect();
		UICamera.mainCamera.enabled = true;
		// Only the scaled copy is kept; the full-size crop is destroyed.
		Destroy(tex);


		//이제 배열만 가지고 있으면 된다.
		screenshotArray = resize.EncodeToPNG();
	}


    IEnumerator SavePref()
    {
        yield return new WaitForEndOfFrame();
        if (screenshotArray != null)
        {
            ObscuredPrefs.SetByteArray("tempslot", screenshotArray);
        }
    }

    IEnumerator LoadPref()
    {
        yield return new WaitForEndOfFrame();

        byte[] loadArray = ObscuredPrefs.GetByteArray("tempslot");

        if (screenshotArray == loadArray)
        {
            Debug.Log("Ekkor");
        }

        // LoadImage resizes the texture to the stored image, so the initial texW by texH size is
        // only a starting size.
        if (loadArray != null && loadArray.Length > 0)
        {
            Texture2D loadTexture2 = new Texture2D(texW, texH, TextureFormat.RGB24, false);
            loadTexture2.LoadImage(loadArray);
            loadTexture2.Apply();

            loadTexture.mainTexture = loadTexture2;
            loadTexture.MakePixelPerfect();
        }
    }

    
    
    Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
        Color[] rpixels = result.GetPixels(0);
        // incX reduces to 1/targetWidth, so pixel px samples column px % targetWidth and row px /
        // targetWidth, scaled to 0..1. With a width of 200, px 201 samples u = 0.005, v = 0.005.
        float incX = (1.0f / (float)source.width) * ((float)source.width / (float)targetWidth);
        float incY = (1.0f / (float)source.height) * ((float)source.height / (float)targetHeight);
        for (int px = 0; px < rpixels.Length; px++)
        {
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * Mathf.Floor(px / targetWidth));
        }
        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }


    public void TwitterShare()
    {
        StartCoroutine(PostTwitterScreenshot());
    }

    IEnumerator PostTwitterScreenshot()
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;

        // Full-screen, uncropped capture; the texture is destroyed right after it is handed to the
        // share call.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();


        string status = "Its My Pose\n#easyPoser\ngoo.gl/shortlink";
        
        UM_ShareUtility.TwitterShare(status, tex);
        Destroy(tex);
        
    }


    public void NativeShare()
    {
        StartCoroutine(PostScreenshot());
    }

    IEnumerator PostScreenshot()
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;

        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();


        UM_ShareUtility.ShareMedia("Title", "Some text to share", tex);
        Destroy(tex);

    }
}
