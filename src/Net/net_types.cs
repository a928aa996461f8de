/*
 * Managed copies of Windows IP Helper constants and native structures for platform invoke: error
 * codes, address families, GetAdaptersAddresses flags, interface type and status codes, address
 * origin and detection states, and sequential structs for socket addresses, ARP table rows and
 * adapter address entries. Native memory is copied into the structs field by field in declaration
 * order, so field order, types and every SizeConst must match the native layout exactly. IntPtr
 * fields point at further native data, such as the next adapter entry or a socket address, which
 * the caller follows and marshals separately. Enum values come from the native headers and must
 * not be renumbered.
 */
using System;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace Pritebex.Net
{
    /// <summary>
    /// Values follow the native error codes, not a sequence. ERROR_BUFFER_OVERFLOW (111) means the
    /// supplied buffer was too small and the required size was written back, so the call is retried
    /// with a larger buffer; ERROR_NO_DATA (232) means there was nothing to return.
    /// </summary>
    public enum ERROR : uint
    {
        ERROR_SUCCESS = 0,
        ERROR_NO_DATA = 232,
        ERROR_BUFFER_OVERFLOW = 111,
        ERROR_INVALID_PARAMETER = 87
    }

    /// <summary>
    /// AF_UNSPEC (0) asks for both IPv4 and IPv6 entries; AF_INET (2) and AF_INET6 (23) restrict
    /// the result to one family.
    /// </summary>
    public enum ADDRESS_FAMILY : uint
    {
        AF_INET = 2,
        AF_INET6 = 23,
        AF_UNSPEC = 0
    }

    /// <summary>
    /// Bit flags combined with OR; for example SKIP_ANYCAST | SKIP_MULTICAST | SKIP_DNS_SERVER
    /// gives 0x0002 | 0x0004 | 0x0008 = 0x000E. SKIP flags leave data out, INCLUDE flags add data
    /// that is left out by default.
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

    /// <summary>
    /// Numbering starts at 1, so a zeroed value matches no member; Up (1) is the only state in
    /// which the interface can pass packets.
    /// </summary>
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

    /// <summary>
    /// IANA interface types (ipifcons.h), as GetAdaptersAddresses reports them in IfType.
    /// </summary>
    public enum IF_TYPE : uint
    {
        /// <summary>
        /// The numbering has gaps, with no member for 3, 13, 25, 65, 78 or 133, and stops at 145,
        /// so a reported value may match no member and needs a default case.
        /// </summary>
        IF_TYPE_OTHER = 1,
        IF_TYPE_REGULAR_1822 = 2,
        IF_TYPE_DDN_X25 = 4,
        IF_TYPE_RFC877_X25 = 5,
        /// <summary>
        /// 6 is what Ethernet adapters report.
        /// </summary>
        IF_TYPE_ETHERNET_CSMACD = 6,
        IF_TYPE_IS088023_CSMACD = 7,
        IF_TYPE_ISO88024_TOKENBUS = 8,
        IF_TYPE_ISO88025_TOKENRING = 9,
        IF_TYPE_ISO88026_MAN = 10,
        IF_TYPE_STARLAN = 11,
        IF_TYPE_PROTEON_10MBIT = 12,
        IF_TYPE_HYPERCHANNEL = 14,
        IF_TYPE_FDDI = 15,
        IF_TYPE_LAP_B = 16,
        IF_TYPE_SDLC = 17,
        IF_TYPE_DS1 = 18,
        IF_TYPE_E1 = 19,
        IF_TYPE_BASIC_ISDN = 20,
        IF_TYPE_PRIMARY_ISDN = 21,
        IF_TYPE_PROP_POINT2POINT_SERIAL = 22,
        IF_TYPE_PPP = 23,
        IF_TYPE_SOFTWARE_LOOPBACK = 24,
        IF_TYPE_ETHERNET_3MBIT = 26,
        IF_TYPE_NSIP = 27,
        IF_TYPE_SLIP = 28,
        IF_TYPE_ULTRA = 29,
        IF_TYPE_DS3 = 30,
        IF_TYPE_SIP = 31,
        IF_TYPE_FRAMERELAY = 32,
        IF_TYPE_RS232 = 33,
        IF_TYPE_PARA = 34,
        IF_TYPE_ARCNET = 35,
        IF_TYPE_ARCNET_PLUS = 36,
        IF_TYPE_ATM = 37,
        IF_TYPE_MIO_X25 = 38,
        IF_TYPE_SONET = 39,
        IF_TYPE_X25_PLE = 40,
        IF_TYPE_ISO88022_LLC = 41,
        IF_TYPE_LOCALTALK = 42,
        IF_TYPE_SMDS_DXI = 43,
        IF_TYPE_FRAMERELAY_SERVICE = 44,
        IF_TYPE_V35 = 45,
        IF_TYPE_HSSI = 46,
        IF_TYPE_HIPPI = 47,
        IF_TYPE_MODEM = 48,
        IF_TYPE_AAL5 = 49,
        IF_TYPE_SONET_PATH = 50,
        IF_TYPE_SONET_VT = 51,
        IF_TYPE_SMDS_ICIP = 52,
        IF_TYPE_PROP_VIRTUAL = 53,
        IF_TYPE_PROP_MULTIPLEXOR = 54,
        IF_TYPE_IEEE80212 = 55,
        IF_TYPE_FIBRECHANNEL = 56,
        IF_TYPE_HIPPIINTERFACE = 57,
        IF_TYPE_FRAMERELAY_INTERCONNECT = 58,
        IF_TYPE_AFLANE_8023 = 59,
        IF_TYPE_AFLANE_8025 = 60,
        IF_TYPE_CCTEMUL = 61,
        IF_TYPE_FASTETHER = 62,
        IF_TYPE_ISDN = 63,
        IF_TYPE_V11 = 64,
        IF_TYPE_G703_64K = 66,
        IF_TYPE_G703_2MB = 67,
        IF_TYPE_QLLC = 68,
        IF_TYPE_FASTETHER_FX = 69,
        IF_TYPE_CHANNEL = 70,
        /// <summary>
        /// 71 is what Wi-Fi adapters report.
        /// </summary>
        IF_TYPE_IEEE80211 = 71,
        IF_TYPE_IBM370PARCHAN = 72,
        IF_TYPE_ESCON = 73,
        IF_TYPE_DLSW = 74,
        IF_TYPE_ISDN_S = 75,
        IF_TYPE_ISDN_U = 76,
        IF_TYPE_LAP_D = 77,
        IF_TYPE_RSRB = 79,
        IF_TYPE_ATM_LOGICAL = 80,
        IF_TYPE_DS0 = 81,
        IF_TYPE_DS0_BUNDLE = 82,
        IF_TYPE_BSC = 83,
        IF_TYPE_ASYNC = 84,
        IF_TYPE_CNR = 85,
        IF_TYPE_ISO88025R_DTR = 86,
        IF_TYPE_EPLRS = 87,
        IF_TYPE_ARAP = 88,
        IF_TYPE_PROP_CNLS = 89,
        IF_TYPE_HOSTPAD = 90,
        IF_TYPE_TERMPAD = 91,
        IF_TYPE_FRAMERELAY_MPI = 92,
        IF_TYPE_X213 = 93,
        IF_TYPE_ADSL = 94,
        IF_TYPE_RADSL = 95,
        IF_TYPE_SDSL = 96,
        IF_TYPE_VDSL = 97,
        IF_TYPE_ISO88025_CRFPRINT = 98,
        IF_TYPE_MYRINET = 99,
        IF_TYPE_VOICE_EM = 100,
        IF_TYPE_VOICE_FXO = 101,
        IF_TYPE_VOICE_FXS = 102,
        IF_TYPE_VOICE_ENCAP = 103,
        IF_TYPE_VOICE_OVERIP = 104,
        IF_TYPE_ATM_DXI = 105,
        IF_TYPE_ATM_FUNI = 106,
        IF_TYPE_ATM_IMA = 107,
        IF_TYPE_PPPMULTILINKBUNDLE = 108,
        IF_TYPE_IPOVER_CDLC = 109,
        IF_TYPE_IPOVER_CLAW = 110,
        IF_TYPE_STACKTOSTACK = 111,
        IF_TYPE_VIRTUALIPADDRESS = 112,
        IF_TYPE_MPC = 113,
        IF_TYPE_IPOVER_ATM = 114,
        IF_TYPE_ISO88025_FIBER = 115,
        IF_TYPE_TDLC = 116,
        IF_TYPE_GIGABITETHERNET = 117,
        IF_TYPE_HDLC = 118,
        IF_TYPE_LAP_F = 119,
        IF_TYPE_V37 = 120,
        IF_TYPE_X25_MLP = 121,
        IF_TYPE_X25_HUNTGROUP = 122,
        IF_TYPE_TRANSPHDLC = 123,
        IF_TYPE_INTERLEAVE = 124,
        IF_TYPE_FAST = 125,
        IF_TYPE_IP = 126,
        IF_TYPE_DOCSCABLE_MACLAYER = 127,
        IF_TYPE_DOCSCABLE_DOWNSTREAM = 128,
        IF_TYPE_DOCSCABLE_UPSTREAM = 129,
        IF_TYPE_A12MPPSWITCH = 130,
        IF_TYPE_TUNNEL = 131,
        IF_TYPE_COFFEE = 132,
        IF_TYPE_ATM_SUBINTERFACE = 134,
        IF_TYPE_L2_VLAN = 135,
        IF_TYPE_L3_IPVLAN = 136,
        IF_TYPE_L3_IPXVLAN = 137,
        IF_TYPE_DIGITALPOWERLINE = 138,
        IF_TYPE_MEDIAMAILOVERIP = 139,
        IF_TYPE_DTM = 140,
        IF_TYPE_DCN = 141,
        IF_TYPE_IPFORWARD = 142,
        IF_TYPE_MSDSL = 143,
        IF_TYPE_IEEE1394 = 144,
        IF_TYPE_RECEIVE_ONLY = 145
    }

    /// <summary>
    /// Duplicate address detection state of a unicast address; Invalid is 0 and Preferred (4) is
    /// the state of an address in normal use.
    /// </summary>
    public enum IP_DAD_STATE : uint
    {
        IpDadStateInvalid = 0,
        IpDadStateTentative = 1,
        IpDadStateDuplicate = 2,
        IpDadStateDeprecated = 3,
        IpDadStatePreferred = 4
    }

    /// <summary>
    /// Where the network prefix of an address came from. With IP_SUFFIX_ORIGIN it describes how the
    /// address was formed: a DHCP lease gives Dhcp (3) in both, a manual address gives Manual (1)
    /// in both.
    /// </summary>
    public enum IP_PREFIX_ORIGIN : uint
    {
        IpPrefixOriginOther = 0,
        IpPrefixOriginManual = 1,
        IpPrefixOriginWellKnown = 2,
        IpPrefixOriginDhcp = 3,
        IpPrefixOriginRouterAdvertisement = 4
    }

    /// <summary>
    /// LinkLayerAddress (4) marks a suffix built from the adapter's physical address and Random (5)
    /// a randomly chosen one.
    /// </summary>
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
    /// Generic socket address, 16 bytes: a 2-byte family then 14 bytes whose meaning depends on it.
    /// For AF_INET (2), sa_data[0..1] hold the port and sa_data[2..5] the IPv4 address, both in
    /// network byte order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SOCKADDR
    {
        public ushort sa_family;

        /// <summary>
        /// Fixed at exactly 14 bytes to match the native array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] sa_data;
    }

    /// <summary>
    /// Pointer to a socket address in native memory plus its byte length; 16 means an IPv4 sockaddr
    /// and 28 an IPv6 one, which tells the caller which layout to read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SOCKET_ADDRESS
    {
        public IntPtr lpSockAddr;
        public int iSockaddrLength;
    }

    /// <summary>
    /// One entry of the ARP table: the physical address that an IPv4 address (dwAddr, in network
    /// byte order) resolves to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MIB_IPNETROW
    {
        /// <summary>
        /// Index of the interface the entry belongs to.
        /// </summary>
        public uint dwIndex;
        public uint dwPhysAddrLen;

        /// <summary>
        /// Only the first dwPhysAddrLen of the 8 bytes are meaningful; an Ethernet MAC fills 6 and
        /// leaves 2 unused.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] bPhysAddr;

        public uint dwAddr;
        /// <summary>
        /// dwType gives the entry kind, such as dynamic (3) or static (4).
        /// </summary>
        public uint dwType;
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
        /// The native array has 16 entries; SizeConst must match it, or every later field,
        /// including FirstPrefix, is read from the wrong offset.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public uint[] ZoneIndices;
    
         /// <summary>
        /// PIP_ADAPTER_ADDRESSES->FirstPrefix
        /// </summary>
        public IntPtr FirstPrefix;
    }
}
