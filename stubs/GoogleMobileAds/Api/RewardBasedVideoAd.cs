// Stand-in for the Google Mobile Ads SDK reward video types (GoogleMobileAds.Api): not the real library.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// Only named by the game's bridge; nothing is called on it.
    /// </summary>
    public class RewardBasedVideoAd
    {
    }
}
