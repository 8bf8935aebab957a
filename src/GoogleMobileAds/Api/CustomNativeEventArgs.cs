/*
 * Event arguments that carry a custom native template ad in a settable nativeAd property.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeEventArgs()
        {
        }

        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
