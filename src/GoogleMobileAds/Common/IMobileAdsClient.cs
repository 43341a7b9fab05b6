/*
 * Initializes ads with an app id and controls volume, muting and iOS pausing in background.
 */
namespace GoogleMobileAds.Common
{
    using UnityEngine;
    using GoogleMobileAds.Api;

    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
