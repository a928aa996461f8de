/*
 * Wireless radio types, hosted network and peer states, and the handler signature for hosted
 * network status changes.
 */
namespace Pritebex.Net
{
    public enum Dot11PhyType : uint
    {
        Unknown = 0,
        /// <summary>
        /// Any and Unknown are both 0, so a test against one also matches the other.
        /// </summary>
        Any = 0,
        Fhss = 1,
        Dsss = 2,
        Irbaseband = 3,
        Ofdm = 4,
        Hrdsss = 5,
        Erp = 6,
        Ht = 7,
        IhvStart = 0x80000000,
        IhvEnd = 0xffffffff
    }

    public enum WlanHostedNetworkState
    {
        Unavailable,
        Idle,
        Active

    }

    // Authentication state of a hosted network peer.
    public enum WlanHostedNetworkPeerAuthState
    {
        Invalid,
        Authenticated
    }

    public delegate void WlanHostedNetworkStatusChangedEventHandler(object sender, WlanHostedNetworkStatusChangedEvent e);
}
