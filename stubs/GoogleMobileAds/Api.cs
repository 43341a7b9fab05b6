// Stand-in for the Google Mobile Ads plugin's API, the part that src/ names: no ad service here, a
// banner's load prints one line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        string UnitId;
        AdPosition Position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            UnitId = adUnitId;
            Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("banner " + UnitId + " " + Position);
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
