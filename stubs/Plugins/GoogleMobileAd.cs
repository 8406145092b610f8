// Stand-ins for Google Mobile Ad (GoogleMobileAd, GoogleMobileAdBanner, GADBannerSize) and the UnionAssets.FLE namespace: no ad network.
using UnityEngine;

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
	public void Hide() {}
}

public static class GoogleMobileAd
{
	public static GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size)
	{
		return new GoogleMobileAdBanner();
	}
}

namespace UnionAssets.FLE
{
	// Placeholder: src/ only imports this namespace, which must hold a type to exist in another assembly.
	public static class FLEPlaceholder {}
}
