// Stand-in for the ad service: prints what the game asked for and shows no ad.
using System;

public class Adcontrol {
    public static readonly Adcontrol instance = new Adcontrol();

    public void RequestBanner() {
        Console.WriteLine("Ads: banner requested, none shown");
    }

    public void RequestInterstitial() {
        Console.WriteLine("Ads: interstitial requested, none loaded");
    }

    public void ShowInterstitial() {
        Console.WriteLine("Ads: interstitial asked for, none shown");
    }
}
