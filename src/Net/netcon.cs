/*
 * Media and status codes of network connections and the interfaces that read a connection's
 * properties and list every connection through the sharing manager.
 */
namespace Pritebex.Net
{
    using System.Collections;

    /// <summary>
    /// NCM_NONE (0) is the default of an unset value.
    /// </summary>
    public enum tagNETCON_MEDIATYPE
    {
        NCM_NONE = 0,
        NCM_DIRECT = 1,
        NCM_ISDN = 2,
        NCM_LAN = 3,
        NCM_PHONE = 4,
        NCM_TUNNEL = 5,
        NCM_PPPOE = 6,
        NCM_BRIDGE = 7,
        NCM_SHAREDACCESSHOST_LAN = 8,
        NCM_SHAREDACCESSHOST_RAS = 9
    }

    /// <summary>
    /// Starts at 0 for Disconnected, so a default value reads as disconnected; a usable link is
    /// Connected (2).
    /// </summary>
    public enum tagNETCON_STATUS
    {
        NCS_DISCONNECTED = 0,
        NCS_CONNECTING = 1,
        NCS_CONNECTED = 2,
        NCS_DISCONNECTING = 3,
        NCS_HARDWARE_NOT_PRESENT = 4,
        NCS_HARDWARE_DISABLED = 5,
        NCS_HARDWARE_MALFUNCTION = 6,
        NCS_MEDIA_DISCONNECTED = 7,
        NCS_AUTHENTICATING = 8,
        NCS_AUTHENTICATION_SUCCEEDED = 9,
        NCS_AUTHENTICATION_FAILED = 10,
        NCS_INVALID_ADDRESS = 11,
        NCS_CREDENTIALS_REQUIRED = 12
    }

    /// <summary>
    /// A network connection.
    /// </summary>
    public interface INetConnection
    {
    }

    /// <summary>
    /// Properties of a network connection.
    /// </summary>
    public interface INetConnectionProps
    {
        uint Characteristics { get; }

        string DeviceName { get; }

        string Guid { get; }

        tagNETCON_MEDIATYPE MediaType { get; }

        string Name { get; }

        tagNETCON_STATUS Status { get; }

        /// <summary>
        /// Reuses the IANA codes of IF_TYPE, so 6 is Ethernet and 71 wireless.
        /// </summary>
        IF_TYPE IfType { get; }
    }

    /// <summary>
    /// Collection of every network connection.
    /// </summary>
    public interface INetSharingEveryConnectionCollection : IEnumerable
    {
        int Count { get; }
    }

    /// <summary>
    /// Internet connection sharing manager.
    /// </summary>
    public interface INetSharingManager
    {
        INetSharingEveryConnectionCollection EnumEveryConnection { get; }
    }
}
