// A stand-in for the ad networks behind the game's AdsScript: each call only prints "Ad: METHOD"; no ad is shown.
using UnityEngine;

public static class AdsScript
{
    public static void ShowBottomRightBanner()
    {
        Debug.Log("Ad: ShowBottomRightBanner");
    }
    public static void ShowTopRightBanner()
    {
        Debug.Log("Ad: ShowTopRightBanner");
    }
    public static void ShowStartApp()
    {
        Debug.Log("Ad: ShowStartApp");
    }
    public static void RemoveBottomRightNativeAd()
    {
        Debug.Log("Ad: RemoveBottomRightNativeAd");
    }
    public static void RemoveTopRightBanner()
    {
        Debug.Log("Ad: RemoveTopRightBanner");
    }
    public static void ShowCenterBanner()
    {
        Debug.Log("Ad: ShowCenterBanner");
    }
    public static void ShowAdmob()
    {
        Debug.Log("Ad: ShowAdmob");
    }
    public static void RemoveCenterBanner()
    {
        Debug.Log("Ad: RemoveCenterBanner");
    }
    public static void RemoveBottomRightBanner()
    {
        Debug.Log("Ad: RemoveBottomRightBanner");
    }
    public static void ShowAdOnLevelCompleteOrPause()
    {
        Debug.Log("Ad: ShowAdOnLevelCompleteOrPause");
    }
    public static void ShowAdOnLevelFail()
    {
        Debug.Log("Ad: ShowAdOnLevelFail");
    }
}
