/*
 * EventArgs subclass that carries a single settable string Message.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
