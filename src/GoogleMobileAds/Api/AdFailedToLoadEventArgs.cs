using System;

namespace GoogleMobileAds.Api
{
    // Defines the event arguments received when an ad fails to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Message stays null until it is assigned after construction.
        /// </summary>
        public AdFailedToLoadEventArgs()
        {
        }

        // Gets the message of the fail event.
        public string Message { get; set; }
    }
}
