// Stand-in for the ConsoliAds ad service: it shows no ad and prints what was asked for.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new();

    public void ShowBanner(int sceneIndex) => Console.WriteLine("Ads: banner " + sceneIndex);

    public void ShowInterstitial(int sceneIndex) => Console.WriteLine("Ads: interstitial " + sceneIndex);
}
