// Stand-in for the ad network's AdsController: shows no ad; reports each call.
using UnityEngine;

public class AdsController
{
    public static readonly AdsController Instance = new AdsController();

    public void ShowBanner()
    {
        Engine.Report("ad: banner shown");
    }

    public void HideBanner()
    {
        Engine.Report("ad: banner hidden");
    }

    public void ShowFull()
    {
        Engine.Report("ad: full-screen ad shown");
    }
}
