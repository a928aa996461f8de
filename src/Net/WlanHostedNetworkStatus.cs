using System;
using System.Collections.Generic;
using Pritebex.Net.WlanApi;

namespace Pritebex.Net
{
    /// <summary>
    /// A managed copy of the hosted network status, taken before the native buffer is freed.
    /// </summary>
    public class WlanHostedNetworkStatus
    {
        internal WlanHostedNetworkStatus(SafeNativeMethods.WLAN_HOSTED_NETWORK_STATUS status)
        {
            // WLAN_HOSTED_NETWORK_STATE and WlanHostedNetworkState share the order 0, 1, 2.
            this.State = (WlanHostedNetworkState)status.HostedNetworkState;
            this.DeviceId = status.IPDeviceID;

            List<WlanHostedNetworkPeer> peers = new List<WlanHostedNetworkPeer>();
            foreach (SafeNativeMethods.WLAN_HOSTED_NETWORK_PEER_STATE peer in status.PeerList)
            {
                peers.Add(new WlanHostedNetworkPeer(peer.PeerMacAddress));
            }
            this.Peers = peers;
        }

        public WlanHostedNetworkState State { get; private set; }

        /// <summary>
        /// The id of the hosted network's virtual adapter.
        /// </summary>
        public Guid DeviceId { get; private set; }

        public IList<WlanHostedNetworkPeer> Peers { get; private set; }
    }

    /// <summary>
    /// A client connected to the hosted network.
    /// </summary>
    public class WlanHostedNetworkPeer
    {
        public WlanHostedNetworkPeer(DOT11_MAC_ADDRESS macAddress)
        {
            this.MacAddress = macAddress;
        }

        public DOT11_MAC_ADDRESS MacAddress { get; private set; }
    }
}
