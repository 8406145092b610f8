// Stand-ins for Ultimate Mobile's billing (UM_InAppPurchaseManager), ads (UM_AdManager) and sharing (UM_ShareUtility):
// no store or ad network; results are raised at once. Nothing is paid unless a test marks a product owned.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_PurchaseResult
{
	public UM_PurchaseResult(bool isSuccess) { this.isSuccess = isSuccess; }
	public bool isSuccess { get; private set; }
}

public class UM_BillingConnectionResult
{
	public UM_BillingConnectionResult(bool isSuccess) { this.isSuccess = isSuccess; }
	public bool isSuccess { get; private set; }
}

public class UM_InAppClient
{
	public event Action<UM_PurchaseResult> OnPurchaseFinished;
	public event Action<UM_BillingConnectionResult> OnServiceConnected;

	public void Connect()
	{
		if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult(true));
	}

	public void Purchase(string productId)
	{
		if (OnPurchaseFinished != null) OnPurchaseFinished(new UM_PurchaseResult(IsProductPurchased(productId)));
	}

	/// <summary>
	/// The body is empty: unlike the real client, which asks the store to restore earlier
	/// purchases, nothing is restored and no event is raised.
	/// </summary>
	public void RestorePurchases() {}

	public bool IsProductPurchased(string productId)
	{
		return UM_InAppPurchaseManager.owned.Contains(productId);
	}
}

public class UM_InAppPurchaseManager
{
	internal static readonly HashSet<string> owned = new HashSet<string>();
	static UM_InAppClient client = new UM_InAppClient();

	static UM_InAppPurchaseManager()
	{
		EngineHost.ResetHooks += () => { owned.Clear(); client = new UM_InAppClient(); };
	}

	public static UM_InAppClient Client { get { return client; } }

	// Test hook: the product counts as bought from now on.
	public static void MarkOwnedForTest(string productId) { owned.Add(productId); }
}

public static class UM_AdManager
{
	// AdMob's "no fill" error code.
	const int NoFill = 3;

	class Banner { public bool loaded, onScreen; }

	static readonly Dictionary<int, Banner> banners = new Dictionary<int, Banner>();
	static int lastBannerId;

	public static event Action OnInterstitialLoaded;
	public static event Action<int> OnInterstitialLoadFail;
	public static event Action OnInterstitialClosed;

	static UM_AdManager()
	{
		EngineHost.ResetHooks += () => { ResetActions(); IsInited = false; banners.Clear(); lastBannerId = 0; };
	}

	public static bool IsInited { get; private set; }

	public static void Init() { IsInited = true; }

	public static void ResetActions()
	{
		OnInterstitialLoaded = null;
		OnInterstitialLoadFail = null;
		OnInterstitialClosed = null;
	}

	public static void StartInterstitialAd()
	{
		// This always fails at once with NoFill, so OnInterstitialLoaded and OnInterstitialClosed
		// are never raised here. The real call requests an interstitial from the ad network.
		if (OnInterstitialLoadFail != null) OnInterstitialLoadFail(NoFill);
	}

	// Banner ids start at 1; a placeholder banner is loaded at once.
	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		// The anchor and size are ignored, whereas the real banner is placed and sized by them.
		banners[++lastBannerId] = new Banner { loaded = true };
		return lastBannerId;
	}

	public static void ShowBanner(int id) { Banner b; if (banners.TryGetValue(id, out b)) b.onScreen = true; }
	public static void HideBanner(int id) { Banner b; if (banners.TryGetValue(id, out b)) b.onScreen = false; }
	public static void RefreshBanner(int id) {}
	public static bool IsBannerLoaded(int id) { Banner b; return banners.TryGetValue(id, out b) && b.loaded; }
	public static bool IsBannerOnScreen(int id) { Banner b; return banners.TryGetValue(id, out b) && b.onScreen; }
}

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message, Texture2D texture)
	{
		Debug.Log("Share: " + caption + ": " + message + Describe(texture));
	}

	public static void TwitterShare(string status, Texture2D texture)
	{
		Debug.Log("Share on Twitter: " + status + Describe(texture));
	}

	static string Describe(Texture2D texture)
	{
		return texture == null ? "" : " (" + texture.width + "x" + texture.height + " image)";
	}
}
