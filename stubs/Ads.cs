// Stand-ins for the ad services: not rebuilt; each call prints the ad that would show.
using System;

public static class AdNetwork
{
	public static void loadAdNetwork() => Console.WriteLine("Ad network loaded");
	public static void showAdMobInterstitial() => Console.WriteLine("Ad: AdMob interstitial");
	public static void showChartboost() => Console.WriteLine("Ad: Chartboost interstitial");
}

public static class HZInterstitialAd
{
	public static void show(string tag) => Console.WriteLine("Ad: Heyzap interstitial " + tag);
}
