using System;

namespace Pritebex.Net
{
    /// <summary>
    /// A failed Native Wifi call.
    /// </summary>
    public class WlanApiException : Exception
    {
        public WlanApiException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The hosted network could not start because its wireless device is unavailable.
    /// </summary>
    public class WlanHostedNetworkDeviceUnavailableException : WlanApiException
    {
        public WlanHostedNetworkDeviceUnavailableException()
            : base("The wireless device for the hosted network is unavailable.")
        {
        }
    }
}
