// Stand-in for the mobile ads SDK's Unity API: the types csAdmob and CustomNativeEventArgs use.
// No ad network is reached and nothing is loaded: showing a banner prints one line.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        private readonly int m_Width, m_Height;

        private AdSize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public override string ToString()
        {
            return m_Width + "x" + m_Height;
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            /// <summary>
            /// The device id is ignored here, while the SDK's builder adds it to the request it
            /// builds.
            /// </summary>
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private readonly string m_AdUnitId;
        private readonly AdSize m_Size;
        private readonly AdPosition m_Position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_AdUnitId = adUnitId;
            m_Size = adSize;
            m_Position = position;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Console.WriteLine("banner " + m_AdUnitId + " " + m_Size + " " + m_Position);
        }
    }

    public class CustomNativeTemplateAd
    {
    }
}
