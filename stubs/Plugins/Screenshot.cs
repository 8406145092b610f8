// Stand-in for AlmostEngine's Screenshot plug-in: Capture writes a PNG of the (blank) stand-in frame to
// Application.persistentDataPath, logs its path and raises onCaptureEndDelegate.
using System;
using System.IO;
using UnityEngine;

namespace AlmostEngine.Screenshot
{
	public class ScreenshotTaker
	{
		public enum ColorFormat { RGB, RGBA }
	}

	public class TextureExporter
	{
		public enum ImageFormat { PNG, JPG }
	}

	[Serializable]
	public class ScreenshotConfig
	{
		public ScreenshotTaker.ColorFormat m_ColorFormat = ScreenshotTaker.ColorFormat.RGB;
		public TextureExporter.ImageFormat m_Format = TextureExporter.ImageFormat.PNG;
	}

	public class ScreenshotManager : MonoBehaviour
	{
		public ScreenshotConfig m_Config = new ScreenshotConfig();

		public static Action onCaptureEndDelegate;

		static ScreenshotManager()
		{
			EngineHost.ResetHooks += () => onCaptureEndDelegate = null;
		}

		// Always PNG: the stand-in has no JPG encoder.
		public void Capture()
		{
			int w = Screen.width, h = Screen.height;
			TextureFormat format = m_Config.m_ColorFormat == ScreenshotTaker.ColorFormat.RGBA ? TextureFormat.RGBA32 : TextureFormat.RGB24;
			Texture2D tex = new Texture2D(w, h, format, false);
			tex.ReadPixels(new Rect(0, 0, w, h), 0, 0);
			tex.Apply();
			string dir = Application.persistentDataPath;
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, "Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
			File.WriteAllBytes(path, tex.EncodeToPNG());
			Debug.Log("Screenshot saved: " + path);
			if (onCaptureEndDelegate != null) onCaptureEndDelegate();
		}
	}
}
