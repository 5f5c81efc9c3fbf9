// Plain stand-in for the AppLovin ad SDK: serves no ad; each call writes a line naming what would show.
using System;

public static class AppLovin
{
    public static void InitializeSdk() => Console.WriteLine("AppLovin: initialised");

    public static void PreloadInterstitial(string zoneId) => Console.WriteLine("AppLovin: interstitial preloaded");

    public static void ShowInterstitial() => Console.WriteLine("AppLovin: interstitial ad");

    public static void ShowAd(float x, float y) => Console.WriteLine("AppLovin: banner ad at " + x + ", " + y);
}
