// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): a plain rewarded video that loads at once and
// rewards as soon as it is shown; with REWARDED_VIDEO=close in the environment the player closes it
// before the reward.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        /// <summary>Plays the loaded ad and rewards it unless it is closed first; none is loaded after it until the next LoadAd.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            if (Environment.GetEnvironmentVariable("REWARDED_VIDEO") != "close") OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class Reward : EventArgs
    {
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }
}
