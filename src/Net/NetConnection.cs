/*
 * Wraps one adapter record and turns it into a connection-properties object. The IP Helper
 * operational status and interface type are translated into the NETCON status and media-type
 * enumerations. GetProps builds a new NetConnectionProps from the stored record on every call, so
 * repeated calls reflect the snapshot taken when the adapter list was read. Both private
 * translators are plain switches with catch-all defaults, so an unexpected enum value yields a
 * fallback instead of throwing.
 */
using System.Net.NetworkInformation;

namespace Pritebex.Net
{
    public class NetConnection : INetConnection
    {
        /// <summary>
        /// Several operational states collapse onto the same NETCON status, so the mapping cannot
        /// be reversed; Down, Unknown and any unlisted value all give NCS_DISCONNECTED.
        /// </summary>
        private tagNETCON_STATUS GetNETCONStatusFromIfStatus(IF_OPER_STATUS status)
        {
            switch(status)
            {
                case IF_OPER_STATUS.IfOperStatusUp:
                {
                    return tagNETCON_STATUS.NCS_CONNECTED;
                }
                case IF_OPER_STATUS.IfOperStatusDown:
                {
                    return tagNETCON_STATUS.NCS_DISCONNECTED;
                }
                // Testing is the only state reported as connecting.
                case IF_OPER_STATUS.IfOperStatusTesting:
                {
                    return tagNETCON_STATUS.NCS_CONNECTING;
                }
                // An unknown state is treated as disconnected, not as connected.
                case IF_OPER_STATUS.IfOperStatusUnknown:
                {
                    return tagNETCON_STATUS.NCS_DISCONNECTED;
                }
                // Dormant and LowerLayerDown both give NCS_HARDWARE_DISABLED, so callers cannot
                // tell the two apart from the status alone.
                case IF_OPER_STATUS.IfOperStatusDormant:
                {
                    return tagNETCON_STATUS.NCS_HARDWARE_DISABLED;
                }
                case IF_OPER_STATUS.IfOperStatusNotPresent:
                {
                    return tagNETCON_STATUS.NCS_HARDWARE_NOT_PRESENT;
                }
                case IF_OPER_STATUS.IfOperStatusLowerLayerDown:
                {
                    return tagNETCON_STATUS.NCS_HARDWARE_DISABLED;
                }
                // Any numeric value outside the named states also ends up disconnected.
                default:
                {
                    return tagNETCON_STATUS.NCS_DISCONNECTED;
                }
            }
        }

        /// <summary>
        /// Only a handful of interface types get a specific media type: StarLAN gives NCM_LAN, the
        /// five ISDN variants give NCM_ISDN, PPP gives NCM_PPPOE and tunnel gives NCM_TUNNEL. Every
        /// other type returns NCM_NONE.
        /// </summary>
        private tagNETCON_MEDIATYPE GetNETCONTypeFromIfType(IF_TYPE type)
        {
            switch (type)
            {
                case IF_TYPE.IF_TYPE_OTHER:
                {
                    return tagNETCON_MEDIATYPE.NCM_NONE;
                }
                // StarLAN is the only type mapped to NCM_LAN; Ethernet types such as
                // ETHERNET_CSMACD and GIGABITETHERNET are in the group below and return NCM_NONE.
                case IF_TYPE.IF_TYPE_STARLAN:
                {
                    return tagNETCON_MEDIATYPE.NCM_LAN;
                }
                // This and the next four ISDN-related types all collapse to NCM_ISDN.
                case IF_TYPE.IF_TYPE_BASIC_ISDN:
                {
                    return tagNETCON_MEDIATYPE.NCM_ISDN;
                }
                case IF_TYPE.IF_TYPE_PRIMARY_ISDN:
                {
                    return tagNETCON_MEDIATYPE.NCM_ISDN;
                }
                // A PPP interface is reported as NCM_PPPOE.
                case IF_TYPE.IF_TYPE_PPP:
                {
                    return tagNETCON_MEDIATYPE.NCM_PPPOE;
                }
                case IF_TYPE.IF_TYPE_ISDN:
                {
                    return tagNETCON_MEDIATYPE.NCM_ISDN;
                }
                case IF_TYPE.IF_TYPE_ISDN_S:
                {
                    return tagNETCON_MEDIATYPE.NCM_ISDN;
                }
                case IF_TYPE.IF_TYPE_ISDN_U:
                {
                    return tagNETCON_MEDIATYPE.NCM_ISDN;
                }
                // Tunnel interfaces keep their own media type.
                case IF_TYPE.IF_TYPE_TUNNEL:
                {
                    return tagNETCON_MEDIATYPE.NCM_TUNNEL;
                }
                // All the labels from here down share the default body, so naming a type in this
                // group gives the same NCM_NONE as leaving it out. Moving a type to its own case
                // is the only way to change its result.
                case IF_TYPE.IF_TYPE_REGULAR_1822:
                case IF_TYPE.IF_TYPE_DDN_X25:
                case IF_TYPE.IF_TYPE_RFC877_X25:
                case IF_TYPE.IF_TYPE_ETHERNET_CSMACD:
                case IF_TYPE.IF_TYPE_IS088023_CSMACD:
                case IF_TYPE.IF_TYPE_ISO88024_TOKENBUS:
                case IF_TYPE.IF_TYPE_ISO88025_TOKENRING:
                case IF_TYPE.IF_TYPE_ISO88026_MAN:
                case IF_TYPE.IF_TYPE_PROTEON_10MBIT:
                case IF_TYPE.IF_TYPE_HYPERCHANNEL:
                case IF_TYPE.IF_TYPE_FDDI:
                case IF_TYPE.IF_TYPE_LAP_B:
                case IF_TYPE.IF_TYPE_SDLC:
                case IF_TYPE.IF_TYPE_DS1:
                case IF_TYPE.IF_TYPE_E1:
                case IF_TYPE.IF_TYPE_PROP_POINT2POINT_SERIAL:
                // The loopback interface also lands here and reports NCM_NONE.
                case IF_TYPE.IF_TYPE_SOFTWARE_LOOPBACK:
                case IF_TYPE.IF_TYPE_ETHERNET_3MBIT:
                case IF_TYPE.IF_TYPE_NSIP:
                case IF_TYPE.IF_TYPE_SLIP:
                case IF_TYPE.IF_TYPE_ULTRA:
                case IF_TYPE.IF_TYPE_DS3:
                case IF_TYPE.IF_TYPE_SIP:
                case IF_TYPE.IF_TYPE_FRAMERELAY:
                case IF_TYPE.IF_TYPE_RS232:
                case IF_TYPE.IF_TYPE_PARA:
                case IF_TYPE.IF_TYPE_ARCNET:
                case IF_TYPE.IF_TYPE_ARCNET_PLUS:
                case IF_TYPE.IF_TYPE_ATM:
                case IF_TYPE.IF_TYPE_MIO_X25:
                case IF_TYPE.IF_TYPE_SONET:
                case IF_TYPE.IF_TYPE_X25_PLE:
                case IF_TYPE.IF_TYPE_ISO88022_LLC:
                case IF_TYPE.IF_TYPE_LOCALTALK:
                case IF_TYPE.IF_TYPE_SMDS_DXI:
                case IF_TYPE.IF_TYPE_FRAMERELAY_SERVICE:
                case IF_TYPE.IF_TYPE_V35:
                case IF_TYPE.IF_TYPE_HSSI:
                case IF_TYPE.IF_TYPE_HIPPI:
                case IF_TYPE.IF_TYPE_MODEM:
                case IF_TYPE.IF_TYPE_AAL5:
                case IF_TYPE.IF_TYPE_SONET_PATH:
                case IF_TYPE.IF_TYPE_SONET_VT:
                case IF_TYPE.IF_TYPE_SMDS_ICIP:
                case IF_TYPE.IF_TYPE_PROP_VIRTUAL:
                case IF_TYPE.IF_TYPE_PROP_MULTIPLEXOR:
                case IF_TYPE.IF_TYPE_IEEE80212:
                case IF_TYPE.IF_TYPE_FIBRECHANNEL:
                case IF_TYPE.IF_TYPE_HIPPIINTERFACE:
                case IF_TYPE.IF_TYPE_FRAMERELAY_INTERCONNECT:
                case IF_TYPE.IF_TYPE_AFLANE_8023:
                case IF_TYPE.IF_TYPE_AFLANE_8025:
                case IF_TYPE.IF_TYPE_CCTEMUL:
                case IF_TYPE.IF_TYPE_FASTETHER:
                case IF_TYPE.IF_TYPE_V11:
                case IF_TYPE.IF_TYPE_G703_64K:
                case IF_TYPE.IF_TYPE_G703_2MB:
                case IF_TYPE.IF_TYPE_QLLC:
                case IF_TYPE.IF_TYPE_FASTETHER_FX:
                case IF_TYPE.IF_TYPE_CHANNEL:
                // Wireless adapters return NCM_NONE as well; the raw IfType kept in the props is
                // the only way to tell them from wired ones.
                case IF_TYPE.IF_TYPE_IEEE80211:
                case IF_TYPE.IF_TYPE_IBM370PARCHAN:
                case IF_TYPE.IF_TYPE_ESCON:
                case IF_TYPE.IF_TYPE_DLSW:
                case IF_TYPE.IF_TYPE_LAP_D:
                case IF_TYPE.IF_TYPE_RSRB:
                case IF_TYPE.IF_TYPE_ATM_LOGICAL:
                case IF_TYPE.IF_TYPE_DS0:
                case IF_TYPE.IF_TYPE_DS0_BUNDLE:
                case IF_TYPE.IF_TYPE_BSC:
                case IF_TYPE.IF_TYPE_ASYNC:
                case IF_TYPE.IF_TYPE_CNR:
                case IF_TYPE.IF_TYPE_ISO88025R_DTR:
                case IF_TYPE.IF_TYPE_EPLRS:
                case IF_TYPE.IF_TYPE_ARAP:
                case IF_TYPE.IF_TYPE_PROP_CNLS:
                case IF_TYPE.IF_TYPE_HOSTPAD:
                case IF_TYPE.IF_TYPE_TERMPAD:
                case IF_TYPE.IF_TYPE_FRAMERELAY_MPI:
                case IF_TYPE.IF_TYPE_X213:
                case IF_TYPE.IF_TYPE_ADSL:
                case IF_TYPE.IF_TYPE_RADSL:
                case IF_TYPE.IF_TYPE_SDSL:
                case IF_TYPE.IF_TYPE_VDSL:
                case IF_TYPE.IF_TYPE_ISO88025_CRFPRINT:
                case IF_TYPE.IF_TYPE_MYRINET:
                case IF_TYPE.IF_TYPE_VOICE_EM:
                case IF_TYPE.IF_TYPE_VOICE_FXO:
                case IF_TYPE.IF_TYPE_VOICE_FXS:
                case IF_TYPE.IF_TYPE_VOICE_ENCAP:
                case IF_TYPE.IF_TYPE_VOICE_OVERIP:
                case IF_TYPE.IF_TYPE_ATM_DXI:
                case IF_TYPE.IF_TYPE_ATM_FUNI:
                case IF_TYPE.IF_TYPE_ATM_IMA:
                case IF_TYPE.IF_TYPE_PPPMULTILINKBUNDLE:
                case IF_TYPE.IF_TYPE_IPOVER_CDLC:
                case IF_TYPE.IF_TYPE_IPOVER_CLAW:
                case IF_TYPE.IF_TYPE_STACKTOSTACK:
                case IF_TYPE.IF_TYPE_VIRTUALIPADDRESS:
                case IF_TYPE.IF_TYPE_MPC:
                case IF_TYPE.IF_TYPE_IPOVER_ATM:
                case IF_TYPE.IF_TYPE_ISO88025_FIBER:
                case IF_TYPE.IF_TYPE_TDLC:
                case IF_TYPE.IF_TYPE_GIGABITETHERNET:
                case IF_TYPE.IF_TYPE_HDLC:
                case IF_TYPE.IF_TYPE_LAP_F:
                case IF_TYPE.IF_TYPE_V37:
                case IF_TYPE.IF_TYPE_X25_MLP:
                case IF_TYPE.IF_TYPE_X25_HUNTGROUP:
                case IF_TYPE.IF_TYPE_TRANSPHDLC:
                case IF_TYPE.IF_TYPE_INTERLEAVE:
                case IF_TYPE.IF_TYPE_FAST:
                case IF_TYPE.IF_TYPE_IP:
                case IF_TYPE.IF_TYPE_DOCSCABLE_MACLAYER:
                case IF_TYPE.IF_TYPE_DOCSCABLE_DOWNSTREAM:
                case IF_TYPE.IF_TYPE_DOCSCABLE_UPSTREAM:
                case IF_TYPE.IF_TYPE_A12MPPSWITCH:
                case IF_TYPE.IF_TYPE_COFFEE:
                case IF_TYPE.IF_TYPE_ATM_SUBINTERFACE:
                case IF_TYPE.IF_TYPE_L2_VLAN:
                case IF_TYPE.IF_TYPE_L3_IPVLAN:
                case IF_TYPE.IF_TYPE_L3_IPXVLAN:
                case IF_TYPE.IF_TYPE_DIGITALPOWERLINE:
                case IF_TYPE.IF_TYPE_MEDIAMAILOVERIP:
                case IF_TYPE.IF_TYPE_DTM:
                case IF_TYPE.IF_TYPE_DCN:
                case IF_TYPE.IF_TYPE_IPFORWARD:
                case IF_TYPE.IF_TYPE_MSDSL:
                case IF_TYPE.IF_TYPE_IEEE1394:
                case IF_TYPE.IF_TYPE_RECEIVE_ONLY:
                default:
                {
                    return tagNETCON_MEDIATYPE.NCM_NONE;
                }
            }
        }
        /// <summary>
        /// The record captured at construction; it is never replaced, so every GetProps call reads
        /// the same data.
        /// </summary>
        private IP_ADAPTER_ADDRESSES adaptor;

        /// <summary>
        /// Stores the record only; no translation happens until GetProps is called.
        /// </summary>
        public NetConnection(IP_ADAPTER_ADDRESSES adaptor)
        {
            this.adaptor = adaptor;
        }

        public INetConnectionProps GetProps()
        {
            // Characteristics is always 0, FriendlyName fills both the device name and the name,
            // and AdapterName goes into the Guid slot. The raw IfType is passed through so callers
            // can distinguish types that the media-type mapping hides. For example, a wireless
            // adapter yields MediaType NCM_NONE but IfType IF_TYPE_IEEE80211.
            NetConnectionProps prop = new NetConnectionProps(0,
                                                adaptor.FriendlyName,
                                                adaptor.AdapterName,
                                                GetNETCONTypeFromIfType(adaptor.IfType),
                                                adaptor.FriendlyName,
                                                GetNETCONStatusFromIfStatus(adaptor.OperStatus),
                                                adaptor.IfType);

            return prop;
        }
    }
}
