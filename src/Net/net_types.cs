using System;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace Pritebex.Net
{
    /// <summary>
    /// Values must match the Win32 error codes returned by the native adapter queries; they are
    /// compared as unsigned numbers.
    /// </summary>
    public enum ERROR : uint
    {
        ERROR_SUCCESS = 0,
        ERROR_NO_DATA = 232,
        ERROR_BUFFER_OVERFLOW = 111,
        ERROR_INVALID_PARAMETER = 87
    }

    /// <summary>
    /// Address family passed to the adapter query; AF_UNSPEC asks for both IPv4 and IPv6 entries.
    /// </summary>
    public enum FAMILY : uint
    {
        AF_INET = 2,
        AF_INET6 = 23,
        AF_UNSPEC = 0
    }

    /// <summary>
    /// Bit flags that can be OR-ed together, e.g. skip anycast and multicast is 0x0002 | 0x0004 =
    /// 0x0006.
    /// </summary>
    public enum FLAGS : uint
    {
        GAA_FLAG_SKIP_UNICAST = 0x0001,
        GAA_FLAG_SKIP_ANYCAST = 0x0002,
        GAA_FLAG_SKIP_MULTICAST = 0x0004,
        GAA_FLAG_SKIP_DNS_SERVER = 0x0008,
        GAA_FLAG_INCLUDE_PREFIX = 0x0010,
        GAA_FLAG_SKIP_FRIENDLY_NAME = 0x0020,
        GAA_FLAG_INCLUDE_WINS_INFO = 0x0040,
        GAA_FLAG_INCLUDE_GATEWAYS = 0x0080,
        GAA_FLAG_INCLUDE_ALL_INTERFACES = 0x0100,
        GAA_FLAG_INCLUDE_ALL_COMPARTMENTS = 0x0200,
        GAA_FLAG_INCLUDE_TUNNEL_BINDINGORDER = 0x0400
    }

    public enum IF_OPER_STATUS : uint
    {
        IfOperStatusUp = 1,
        IfOperStatusDown = 2,
        IfOperStatusTesting = 3,
        IfOperStatusUnknown = 4,
        IfOperStatusDormant = 5,
        IfOperStatusNotPresent = 6,
        IfOperStatusLowerLayerDown = 7
    }

    public enum IP_DAD_STATE : uint
    {
        IpDadStateInvalid = 0,
        IpDadStateTentative = 1,
        IpDadStateDuplicate = 2,
        IpDadStateDeprecated = 3,
        IpDadStatePreferred = 4
    }

    public enum IP_PREFIX_ORIGIN : uint
    {
        IpPrefixOriginOther = 0,
        IpPrefixOriginManual = 1,
        IpPrefixOriginWellKnown = 2,
        IpPrefixOriginDhcp = 3,
        IpPrefixOriginRouterAdvertisement = 4
    }

    public enum IP_SUFFIX_ORIGIN : uint
    {
        IpSuffixOriginOther = 0,
        IpSuffixOriginManual = 1,
        IpSuffixOriginWellKnown = 2,
        IpSuffixOriginDhcp = 3,
        IpSuffixOriginLinkLayerAddress = 4,
        IpSuffixOriginRandom = 5
    }

    /// <summary>
    /// Field order and sizes must match the native layout: a 2-byte family then 14 data bytes, 16
    /// bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SOCKADDR
    {
        public ushort sa_family;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] sa_data;
    }

    /// <summary>
    /// lpSockAddr points into native memory; iSockaddrLength gives how many bytes it spans, so read
    /// no further than that.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SOCKET_ADDRESS
    {
        public IntPtr lpSockAddr;
        public int iSockaddrLength;
    }

        /// <summary>
    /// Reference https://msdn.microsoft.com/en-us/library/windows/desktop/dd834059(v=vs.85).aspx,
    /// 
    /// see IP_ADAPTER_ADDRESSES structure definition.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct IP_ADAPTER_ADDRESSES
    {
        // Union of Alignment and (Length, IfIndex).
        public ulong Alignment;

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->Next
        /// </summary>
        public IntPtr Next;
        
        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->AdapterName
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string AdapterName;               //in ASNI, not need to convert
        
        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->FirstUnicastAddress
        /// </summary>
        public IntPtr FirstUnicastAddress;

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->FirstAnycastAddress
        /// </summary>
        public IntPtr FirstAnycastAddress;

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->FirstMulticastAddress
        /// </summary>
        public IntPtr FirstMulticastAddress;

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->FirstDnsServerAddress
        /// </summary>
        public IntPtr FirstDnsServerAddress;

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->DnsSuffix, in unicode ...
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string DnsSuffix;

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->Description
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public  string Description;     

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->FriendlyName
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string FriendlyName; 
    
        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->PhysicalAddress
        /// The MAC address associated with the adapter.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] PhysicalAddress;

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->PhysicalAddressLength
        /// The length of the physical address (MAC address) for the adapter.
        /// </summary>
        public uint PhysicalAddressLength;
        
        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->Flags
        /// A set of flags specifying settings for the adapter.
        /// </summary>
        public uint Flags; 

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->Mtu
        /// </summary>
        public uint Mtu; 

        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->IfType
        /// The adapter type.
        /// </summary>
        public IF_TYPE IfType;
        
        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->OperStatus
        /// </summary>
        public IF_OPER_STATUS OperStatus;
        
        /// <summary>
        /// PIP_ADAPTER_ADDRESSES->Ipv6IfIndex
        /// </summary>
        uint Ipv6IfIndex;
        
        /// <summary>
        /// Fixed at 8 entries so the sequential layout keeps the native size; changing SizeConst
        /// shifts every later field, including FirstPrefix.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public uint[] ZoneIndices;
    
         /// <summary>
        /// PIP_ADAPTER_ADDRESSES->FirstPrefix
        /// </summary>
        public IntPtr FirstPrefix;
    }
}
