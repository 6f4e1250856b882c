using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Every handler is private and empty, so no ad event changes game state here.
/// </summary>
public class AdEventBehaviour : MonoBehaviour
{
    // Called when an ad request has successfully loaded.
    void OnAdLoaded()
    {
    }

    // Called when an ad request failed to load.
    void OnAdFailedToLoad(object errorMessage)
    {
    }

    // Called when an ad is shown.
    void OnAdOpened()
    {
    }

    // Called when the ad is closed.
    void OnAdClosing()
    {
    }

    // Called when the user returned from the app after an ad click.
    void OnAdClosed()
    {
    }

    // Called when the ad click caused the user to leave the application.
    void OnAdLeftApplication()
    {
    }
}
