// Stand-in for the ad service: asking for a banner writes a line; no ad network is reached.
using System;

public class Ads_Script
{
    public static Ads_Script Instance = new Ads_Script();
    public void ShowBanner1() => Console.WriteLine("ad: banner 1 asked for");
}
