using System;
using Pritebex.Net.WlanApi;

namespace Pritebex.Net
{
    /// <summary>
    /// Raised by WlanHostedNetwork for each hosted network notification.
    /// </summary>
    public class WlanHostedNetworkStatusChangedEvent : EventArgs
    {
        public WlanHostedNetworkStatusChangedEvent(WlanNotificationData data)
        {
            this.Data = data;
        }

        public WlanNotificationData Data { get; private set; }
    }

    /// <summary>
    /// A copy of a notification's source, code and interface, since the native data is gone once
    /// the callback returns.
    /// </summary>
    public class WlanNotificationData
    {
        internal WlanNotificationData(ref SafeNativeMethods.WLAN_NOTIFICATION_DATA data)
        {
            this.NotificationSource = data.NotificationSource;
            this.NotificationCode = data.NotificationCode;
            this.InterfaceGuid = data.InterfaceGuid;
        }

        public int NotificationSource { get; private set; }

        public int NotificationCode { get; private set; }

        public Guid InterfaceGuid { get; private set; }
    }
}
