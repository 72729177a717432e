// Stand-ins for the ad services AdController and Ads_Manager: ads are not rebuilt here, so each
// call prints one line on the console and does nothing more.
using System;

public static class AdController
{
	public const int TYPE_DISPLAY = 1;
	public static void initAdWithSectionId(string sectionId, int type) => Console.WriteLine("ad: init " + sectionId + " type " + type);
	public static void loadAd() => Console.WriteLine("ad: loadAd");
}

public static class Ads_Manager
{
	public static void ShowInterstitial() => Console.WriteLine("ad: interstitial");
}
