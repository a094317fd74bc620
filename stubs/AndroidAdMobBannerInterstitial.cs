// Stand-in for the AdMob ad plugin, an ad service that is not rebuilt here: showing the banner prints one line.
using UnityEngine;

public class AndroidAdMobBannerInterstitial : MonoBehaviour
{
    public void ShowBanner()
    {
        Engine.Print("ad banner");
    }
}
