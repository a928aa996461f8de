/*
 * Declares the managed side of the Windows Native Wifi API (wlanapi.dll) for a hosted network:
 * P/Invoke entry points, plus the constants, enums and sequential structs they exchange. Two
 * constructors copy variable-length native results into managed arrays. A client handle from
 * WlanOpenHandle is passed to every call that takes hClientHandle until WlanCloseHandle releases
 * it. Buffers returned by WlanEnumInterfaces and WlanHostedNetworkQueryStatus are read by the
 * matching struct constructors directly from native memory, so WlanFreeMemory may release them
 * only after that copy. Notifications arrive as a WLAN_NOTIFICATION_DATA through the
 * WlanNotificationAction callback registered with WlanRegisterNotification.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Pritebex.Net.WlanApi
{
    /// <summary>
    /// Holds all the interop declarations. Members are public inside a class with no access
    /// modifier, which makes the class internal, so only this assembly can call them.
    /// </summary>
    static class SafeNativeMethods
    {
        /// <summary>
        /// Callback signature for WlanRegisterNotification, using stdcall to match the native side.
        /// A delegate handed to native code must stay referenced from managed code for as long as
        /// it is registered; otherwise the garbage collector may reclaim it while native code still
        /// calls it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void WlanNotificationAction(ref WLAN_NOTIFICATION_DATA data, IntPtr context);

        // basic version
        public const uint WLAN_API_VERSION_2_0 = 2;

        // Error code
        public const uint ERROR_SUCCESS = 0;
        // Defined at wlanapi.h
        public const uint ERROR_INVALID_STATE = 5023;

        #region constant
        /// <summary>
        /// Source masks are bit flags that can be ORed together for dwNotifSource, and NONE (0)
        /// selects no source.
        /// </summary>
        public const uint WLAN_NOTIFICATION_SOURCE_NONE = 0x00000000;
        /// <summary>
        /// ALL sets the low 16 bits, so it covers each single-bit source below: for example ONEX
        /// 0x04 | ACM 0x08 | MSM 0x10 = 0x1C, which lies inside 0xFFFF.
        /// </summary>
        public const uint WLAN_NOTIFICATION_SOURCE_ALL = 0x0000FFFF;
        public const uint WLAN_NOTIFICATION_SOURCE_ACM = 0x00000008;
        public const uint WLAN_NOTIFICATION_SOURCE_MSM = 0x00000010;
        public const uint WLAN_NOTIFICATION_SOURCE_SECURITY = 0x00000020;
        public const uint WLAN_NOTIFICATION_SOURCE_IHV = 0x00000040;
        public const uint WLAN_NOTIFICATION_SOURCE_HNWK = 0x00000080;
        public const uint WLAN_NOTIFICATION_SOURCE_ONEX = 0x00000004;
        #endregion

        #region enum
        /// <summary>
        /// Radio type reported in WLAN_HOSTED_NETWORK_STATUS.dot11PhyType. The uint base lets the
        /// IHV range reach 0xffffffff, and a raw Int32 cast to it maps 0x80000000 and above into
        /// that range.
        /// </summary>
        public enum DOT11_PHY_TYPE : uint
        {
            dot11_phy_type_unknown = 0,
            /// <summary>
            /// any is an alias of unknown and both are 0, so a 0 value may print as either name.
            /// </summary>
            dot11_phy_type_any = dot11_phy_type_unknown,
            dot11_phy_type_fhss = 1,
            dot11_phy_type_dsss = 2,
            dot11_phy_type_irbaseband = 3,
            dot11_phy_type_ofdm = 4,
            dot11_phy_type_hrdsss = 5,
            dot11_phy_type_erp = 6,
            dot11_phy_type_ht = 7,
            dot11_phy_type_IHV_start = 0x80000000,
            dot11_phy_type_IHV_end = 0xffffffff
        }

        /// <summary>
        /// Authentication codes; IHV_START to IHV_END is a vendor range rather than a single value.
        /// </summary>
        public enum DOT11_AUTH_ALGORITHM : uint
        {
            DOT11_AUTH_ALGO_80211_OPEN              = 1,
            DOT11_AUTH_ALGO_80211_SHARED_KEY        = 2,
            DOT11_AUTH_ALGO_WPA                     = 3,
            DOT11_AUTH_ALGO_WPA_PSK                 = 4,
            DOT11_AUTH_ALGO_WPA_NONE                = 5,
            DOT11_AUTH_ALGO_RSNA                    = 6,
            DOT11_AUTH_ALGO_RSNA_PSK                = 7,
            DOT11_AUTH_ALGO_IHV_START               = 0x80000000,
            DOT11_AUTH_ALGO_IHV_END                 = 0xffffffff
        }

        public enum DOT11_CIPHER_ALGORITHM : uint
        {
            DOT11_CIPHER_ALGO_NONE                  = 0x00,
            DOT11_CIPHER_ALGO_WEP40                 = 0x01,
            DOT11_CIPHER_ALGO_TKIP                  = 0x02,
            DOT11_CIPHER_ALGO_CCMP                  = 0x04,
            DOT11_CIPHER_ALGO_WEP104                = 0x05,
            /// <summary>
            /// WPA_USE_GROUP and RSN_USE_GROUP share 0x100, so the two cannot be told apart once
            /// converted; WEP at 0x101 is a separate code.
            /// </summary>
            DOT11_CIPHER_ALGO_WPA_USE_GROUP         = 0x100,
            DOT11_CIPHER_ALGO_RSN_USE_GROUP         = 0x100,
            DOT11_CIPHER_ALGO_WEP                   = 0x101,
            DOT11_CIPHER_ALGO_IHV_START             = 0x80000000,
            DOT11_CIPHER_ALGO_IHV_END               = 0xffffffff
        }
        #endregion

        #region struct
        /// <summary>
        /// Managed copy of the list returned by WlanEnumInterfaces. It has no StructLayout because
        /// it is never marshaled as a whole; its constructor fills it field by field from the
        /// native pointer.
        /// </summary>
        public struct WLAN_INTERFACE_INFO_LIST
        {
            public Int32 dwNumberofItems;
            public Int32 dwIndex;
            public WLAN_INTERFACE_INFO[] InterfaceInfo;

            // Constructor
            public WLAN_INTERFACE_INFO_LIST( IntPtr pList )
            {
                // The first 4 bytes are the number of WLAN interface structures.
                this.dwNumberofItems = Marshal.ReadInt32(pList, 0);

                // The next bytes are the index of the current item.
                this.dwIndex = Marshal.ReadInt32(pList, 4);

                // A count of zero gives an empty array and skips the loop.
                this.InterfaceInfo = new WLAN_INTERFACE_INFO[this.dwNumberofItems];
                // Each entry is 532 bytes: a 16-byte GUID, 256 Unicode characters (512 bytes) and
                // a 4-byte state. Entry i therefore starts at 8 + i * 532, so entry 0 is at byte 8
                // and entry 1 at byte 540. ToInt64 keeps the addition correct for both 32- and
                // 64-bit pointers.
                for( int i = 0; i < this.dwNumberofItems; i++ )
                {
                    // Calculate the position of WLAN_INTERFACE_INFO structure.
                    // 8 bytes provide the number of items and the index of the current item.
                    // Finally, those bytes are used for array of WLAN_INTERFACE_INFO.
                    IntPtr ppItemList = new IntPtr( pList.ToInt64() + ( i *  Marshal.SizeOf(typeof(WLAN_INTERFACE_INFO)) + 8 ) );
                    // PtrToStructure copies the entry into managed memory, so the copied entries
                    // stay usable after the native list is released with WlanFreeMemory.
                    this.InterfaceInfo[i] = (WLAN_INTERFACE_INFO) Marshal.PtrToStructure(ppItemList, typeof(WLAN_INTERFACE_INFO));
                }
            }
        }
        #endregion

        #region api
        /// <summary>
        /// Opens the client handle, with WLAN_API_VERSION_2_0 as dwClientVersion; the version
        /// actually agreed comes back in pdwNegotiatedVersion. Returns ERROR_SUCCESS (0) or a Win32
        /// error code, and phClientHandle is usable only on success.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return:MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanOpenHandle(
            [In]UInt32 dwClientVersion,
            [In]IntPtr pReserved, 
            [Out]out UInt32 pdwNegotiatedVersion, 
            [Out]out IntPtr phClientHandle);

        /// <summary>
        /// Releases a handle from WlanOpenHandle; no call here may use that handle afterwards.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return:MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanCloseHandle(
            [In]IntPtr hClientHandle,
            [In]IntPtr pReserved);

        /// <summary>
        /// Sets one parameter, chosen by OpCode, on the adapter with the given GUID (for example
        /// WLAN_INTERFACE_INFO.InterfaceGuid). pData points to dwDataSize bytes whose layout
        /// depends on OpCode.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return:MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanSetInterface(
            [In]IntPtr hClientHandle,
            [In]ref System.Guid pInterfaceGuid,
            [In]WLAN_INTF_OPCODE OpCode,
            [In]UInt32 dwDataSize,
            [In]IntPtr pData,
            [In]IntPtr pReserved);

        /// <summary>
        /// On success, ppWlanHostedNetworkStatus points to a native buffer that the
        /// WLAN_HOSTED_NETWORK_STATUS constructor parses. That parsing must finish before the
        /// pointer goes to WlanFreeMemory.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return:MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanHostedNetworkQueryStatus(
            IntPtr hClientHandle, 
            [Out] out IntPtr ppWlanHostedNetworkStatus, 
            IntPtr pReserved);

        /// <summary>
        /// Declared as int to match the native 4-byte enum: invalid is 0 and authenticated is 1.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_PEER_AUTH_STATE : int
        {
            wlan_hosted_network_peer_state_invalid,
            wlan_hosted_network_peer_state_authenticated
        }

        /// <summary>
        /// One connected client: its MAC address and whether it has authenticated.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_HOSTED_NETWORK_PEER_STATE
        {
            public DOT11_MAC_ADDRESS PeerMacAddress;
            public WLAN_HOSTED_NETWORK_PEER_AUTH_STATE PeerAuthState;
        }

        /// <summary>
        /// Reason codes written to the pFailReason out parameters and carried in the state change
        /// structs. Success is 0, so any nonzero value explains a failure or a change.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_REASON : int
        {
            wlan_hosted_network_reason_success = 0,
            wlan_hosted_network_reason_unspecified = 1,
            wlan_hosted_network_reason_bad_parameters = 2,
            wlan_hosted_network_reason_service_shutting_down = 3,
            wlan_hosted_network_reason_insufficient_resources = 4,
            wlan_hosted_network_reason_elevation_required = 5,
            wlan_hosted_network_reason_read_only = 6,
            wlan_hosted_network_reason_persistence_failed = 7,
            wlan_hosted_network_reason_crypt_error = 8,
            wlan_hosted_network_reason_impersonation = 9,
            wlan_hosted_network_reason_stop_before_start = 10,
            wlan_hosted_network_reason_interface_available = 11,
            wlan_hosted_network_reason_interface_unavailable = 12,
            wlan_hosted_network_reason_miniport_stopped = 13,
            wlan_hosted_network_reason_miniport_started = 14,
            wlan_hosted_network_reason_incompatible_connection_started = 15,
            wlan_hosted_network_reason_incompatible_connection_stopped = 16,
            wlan_hosted_network_reason_user_action = 17,
            wlan_hosted_network_reason_client_abort = 18,
            wlan_hosted_network_reason_ap_start_failed = 19,
            wlan_hosted_network_reason_peer_arrived = 20,
            wlan_hosted_network_reason_peer_departed = 21,
            wlan_hosted_network_reason_peer_timeout = 22,
            wlan_hosted_network_reason_gp_denied = 23,
            wlan_hosted_network_reason_service_unavailable = 24,
            wlan_hosted_network_reason_device_change = 25,
            wlan_hosted_network_reason_properties_change = 26,
            wlan_hosted_network_reason_virtual_station_blocking_use = 27,
            wlan_hosted_network_reason_service_available_on_virtual_station = 28
        }

        /// <summary>
        /// Values 0 to 2 in declaration order; HostedNetworkState is read as a raw Int32 and cast
        /// to this enum.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_STATE : int
        {
            wlan_hosted_network_unavailable,
            wlan_hosted_network_idle, 
            wlan_hosted_network_active
        }

        /// <summary>
        /// Layout of pData for a wlan_hosted_network_state_change notification: three 4-byte
        /// fields, 12 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_HOSTED_NETWORK_STATE_CHANGE
        {
            public WLAN_HOSTED_NETWORK_STATE OldState;
            public WLAN_HOSTED_NETWORK_STATE NewState;
            public WLAN_HOSTED_NETWORK_REASON StateChangeReason;
        }

        /// <summary>
        /// Layout of pData for a peer state change notification: the peer entry before and after
        /// the change, then the reason.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_HOSTED_NETWORK_DATA_PEER_STATE_CHANGE
        {
            public WLAN_HOSTED_NETWORK_PEER_STATE OldState;
            public WLAN_HOSTED_NETWORK_PEER_STATE NewState;
            public WLAN_HOSTED_NETWORK_REASON PeerStateChangeReason;
        }

        /// <summary>
        /// Layout of the security settings property: an authentication code followed by a cipher
        /// code, 4 bytes each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_HOSTED_NETWORK_SECURITY_SETTINGS
        {
            DOT11_AUTH_ALGORITHM dot11AuthAlgo;
            DOT11_CIPHER_ALGORITHM dot11CipherAlgo;
        }

        /// <summary>
        /// SSID used in the hosted network connection settings; uSSIDLength gives how many bytes of
        /// the 32-byte buffer are meaningful.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DOT11_SSID
        {
            public int uSSIDLength;
            /// <summary>
            /// With no CharSet on the struct, the default Ansi applies, so the string is marshaled
            /// as an inline 32-byte buffer rather than as a pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string strSSID;
        }

        /// <summary>
        /// Layout of the connection settings property: the SSID followed by the peer limit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS
        {
            public DOT11_SSID hostedNetworkSSID;
            public UInt32 dwMaxNumberOfPeers;
        }

        /// <summary>
        /// Managed copy of the native hosted network status. Because PeerList has variable length,
        /// the constructor fills it from fixed offsets instead of marshaling the struct as a whole.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_HOSTED_NETWORK_STATUS
        {
            public WLAN_HOSTED_NETWORK_STATE HostedNetworkState;
            public System.Guid IPDeviceID;
            public DOT11_MAC_ADDRESS wlanHostedNetworkBSSID;
            public DOT11_PHY_TYPE dot11PhyType;
            public UInt32 ulChannelFrequency;
            public UInt32 dwNumberOfPeers;
            public WLAN_HOSTED_NETWORK_PEER_STATE[] PeerList;

            // Constructor
            public WLAN_HOSTED_NETWORK_STATUS( IntPtr pStatus )
            {
                // The fixed part is 40 bytes: the state, the device GUID, the BSSID with its
                // alignment padding, the phy type, the channel frequency and the number of peers.
                this.HostedNetworkState = (WLAN_HOSTED_NETWORK_STATE) Marshal.ReadInt32(pStatus, 0);
                // The GUID occupies bytes 4 to 19, directly after the 4-byte state.
                this.IPDeviceID = (Guid) Marshal.PtrToStructure(new IntPtr(pStatus.ToInt64() + 4), typeof(Guid));
                // The 6-byte BSSID starts at byte 20. The next field sits at 28, leaving 2 bytes
                // of padding that keep it 4-byte aligned.
                this.wlanHostedNetworkBSSID = (DOT11_MAC_ADDRESS) Marshal.PtrToStructure(new IntPtr(pStatus.ToInt64() + 20), typeof(DOT11_MAC_ADDRESS));
                // Phy type, frequency and peer count are 4-byte values at offsets 28, 32 and 36.
                this.dot11PhyType = (DOT11_PHY_TYPE) Marshal.ReadInt32(pStatus, 28);
                this.ulChannelFrequency = (UInt32) Marshal.ReadInt32(pStatus, 32);
                this.dwNumberOfPeers = (UInt32) Marshal.ReadInt32(pStatus, 36);

                // The peer entries follow the fixed part, one after another.
                this.PeerList = new WLAN_HOSTED_NETWORK_PEER_STATE[this.dwNumberOfPeers];
                // A peer count of zero leaves PeerList empty. The uint count and the int index are
                // compared as long, so the loop runs exactly dwNumberOfPeers times.
                for( int i = 0; i < this.dwNumberOfPeers; i++ )
                {
                    // Peer i starts at 40 + i times the marshaled size of one peer entry, so peer
                    // 0 sits right after the fixed part.
                    IntPtr pPeer = new IntPtr( pStatus.ToInt64() + 40 + i * Marshal.SizeOf(typeof(WLAN_HOSTED_NETWORK_PEER_STATE)) );
                    this.PeerList[i] = (WLAN_HOSTED_NETWORK_PEER_STATE) Marshal.PtrToStructure(pPeer, typeof(WLAN_HOSTED_NETWORK_PEER_STATE));
                }
            }
        }

        #endregion


        /// <summary>
        /// On success, ppInterfaceList points to a native list that the WLAN_INTERFACE_INFO_LIST
        /// constructor parses. The list stays allocated until it is passed to WlanFreeMemory.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanEnumInterfaces(
            IntPtr hClientHandle, IntPtr pReserved,
            out IntPtr ppInterfaceList);

        /// <summary>
        /// Frees memory that the WLAN functions allocated and returned. Each such pointer is freed
        /// once, after its contents have been copied.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        public extern static void WlanFreeMemory(IntPtr pmemory);

        /// <summary>
        /// Takes only the handle and reports failure details in pFailReason alongside the return
        /// code.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        public extern static uint WlanHostedNetworkInitSettings(
            IntPtr hClientHandle,
                out WLAN_HOSTED_NETWORK_REASON pFailReason,
            IntPtr pReserved);

        /// <summary>
        /// Returns the secondary key as a pointer to pdwKeyLength bytes of native data, plus two
        /// flags. The bool out parameters use default bool marshaling, a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        public extern static uint WlanHostedNetworkQuerySecondaryKey(
            IntPtr hClientHandle,
            out int pdwKeyLength,
            [Out] out IntPtr ppucKeyData,
            out bool pbIsPassPhrase,
            out bool pbPersistent,
            out WLAN_HOSTED_NETWORK_REASON pFailReason,
            IntPtr pvReserved);

        /// <summary>
        /// The key goes in as a pointer to pdwKeyLength bytes of native memory, which the caller
        /// allocates and keeps valid for the whole call. bIsPassPhrase tells how those bytes are to
        /// be taken, and bPersistent whether they are kept.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanHostedNetworkSetSecondaryKey(
            IntPtr hClientHandle,
            Int32 pdwKeyLength,
            IntPtr ppucKeyData,
            bool bIsPassPhrase,
            bool bPersistent,
            out WLAN_HOSTED_NETWORK_REASON pFailReason,
            IntPtr pvReserved);

        /// <summary>
        /// Property selectors for WlanHostedNetworkQueryProperty and WlanHostedNetworkSetProperty,
        /// numbered 0 to 3 in declaration order.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_OPCODE : int
        {
            wlan_hosted_network_opcode_connection_settings,
            wlan_hosted_network_opcode_security_settings,
            wlan_hosted_network_opcode_station_profile,
            wlan_hosted_network_opcode_enable,
        }

        /// <summary>
        /// Tells where a queried property value came from; the query returns it as a UInt32 that
        /// can be cast to this enum.
        /// </summary>
        public enum WLAN_OPCODE_VALUE_TYPE : int
        {
            wlan_opcode_value_type_query_only   = 0,
            wlan_opcode_value_type_set_by_group_policy = 1,
            wlan_opcode_value_type_set_by_user  = 2,
            wlan_opcode_value_type_invalid      = 3,
        }

        /// <summary>
        /// On success, ppvData points to dwDataSize bytes laid out according to OpCode, such as
        /// WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS for the connection settings opcode. Checking
        /// dwDataSize against Marshal.SizeOf of the expected struct before PtrToStructure keeps the
        /// read inside the buffer.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanHostedNetworkQueryProperty(
            IntPtr hClientHandle,
            WLAN_HOSTED_NETWORK_OPCODE OpCode,
            out Int32 dwDataSize,
            out IntPtr ppvData,
            out UInt32 pWlanOpcodeValueType,
            IntPtr pReserved);

        /// <summary>
        /// pvData must point to dwDataSize bytes of native memory laid out for OpCode, for example
        /// a StructureToPtr copy of WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS with dwDataSize set to
        /// its Marshal.SizeOf.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanHostedNetworkSetProperty(
            IntPtr hClientHandle,
            WLAN_HOSTED_NETWORK_OPCODE OpCode,
            Int32 dwDataSize,
            IntPtr pvData,
            out WLAN_HOSTED_NETWORK_REASON pFailReason,
            IntPtr pReserved);

        // hostednetwork management
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanHostedNetworkStartUsing(
            IntPtr hClientHandle,
            out WLAN_HOSTED_NETWORK_REASON pFailReason,
            IntPtr pReserved);

        /// <summary>
        /// Counterpart to WlanHostedNetworkStartUsing above; both report a
        /// WLAN_HOSTED_NETWORK_REASON alongside the return code.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanHostedNetworkStopUsing(
            IntPtr hClientHandle,
            out WLAN_HOSTED_NETWORK_REASON pFailReason,
            IntPtr pReserved);

        /// <summary>
        /// Same signature as the stop call, and a failing result likewise carries a reason in
        /// pFailReason.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanHostedNetworkForceStop(
            IntPtr hClientHandle,
            out WLAN_HOSTED_NETWORK_REASON pFailReason,
            IntPtr pReserved);

        /// <summary>
        /// Notification codes for the hosted network source. Only the first value is explicit, so
        /// the others follow as 0x1001 and 0x1002.
        /// </summary>
        public enum WLAN_HOSTED_NETWORK_NOTIFICATION_CODE : int
        {
            wlan_hosted_network_state_change = 0x00001000,
            wlan_hosted_network_peer_state_change,
            wlan_hosted_network_radio_state_change,
        }

        // notification
        [DllImport("wlanapi.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        public extern static uint WlanRegisterNotification(
            IntPtr hClientHandle,
            uint dwNotifSource,
            bool bIgnoreDuplicate,
            WlanNotificationAction funcCallback,
            IntPtr pCallbackContext,
            IntPtr pReserved,
            out IntPtr pdwPrevNotifSource);

        /// <summary>
        /// Layout of the structure passed to WlanNotificationAction. NotificationSource holds one
        /// of the source masks above, and NotificationCode is read relative to that source.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_NOTIFICATION_DATA
        {
            public int NotificationSource;
            public int NotificationCode;
            public Guid InterfaceGuid;
            public int dwDataSize;
            /// <summary>
            /// pData points to dwDataSize bytes. For the hosted network state change code it holds
            /// a WLAN_HOSTED_NETWORK_STATE_CHANGE; for the peer state change code it holds a
            /// WLAN_HOSTED_NETWORK_DATA_PEER_STATE_CHANGE.
            /// </summary>
            public IntPtr pData;
        } 

        /// <summary>
        /// Marshaled layout of one interface entry. CharSet.Unicode makes the 256-character
        /// description take 512 bytes, which gives the 532-byte entry size used by
        /// WLAN_INTERFACE_INFO_LIST.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WLAN_INTERFACE_INFO
        {
            // Interface GUID
            public System.Guid InterfaceGuid;
            // Description of the interface
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string strInterfaceDescription;
            // Current state of the interface
            public WLAN_INTERFACE_STATE isState;
        }

        // Defined at Wlanapi.h
        public enum WLAN_INTERFACE_STATE : int
        {
            /// <summary>
            /// State values 0 to 7, read from the last field of WLAN_INTERFACE_INFO.
            /// </summary>
            wlan_interface_state_not_ready                 = 0,
            wlan_interface_state_connected                 = 1,
            wlan_interface_state_ad_hoc_network_formed     = 2,
            wlan_interface_state_disconnecting             = 3,
            wlan_interface_state_disconnected              = 4,
            wlan_interface_state_associating               = 5,
            wlan_interface_state_discovering               = 6,
            wlan_interface_state_authenticating            = 7
        }
        
        // Defined at Wlanapi.h
        public enum WLAN_INTF_OPCODE : int
        {
            /// <summary>
            /// Interface opcodes for WlanSetInterface. Members without an explicit value count up
            /// from the one before, so autoconf_enabled is 1 and hosted_network_capable is 15.
            /// </summary>
            wlan_intf_opcode_autoconf_start                         = 0x000000000,
            wlan_intf_opcode_autoconf_enabled,
            wlan_intf_opcode_background_scan_enabled,
            wlan_intf_opcode_media_streaming_mode,
            wlan_intf_opcode_radio_state,
            wlan_intf_opcode_bss_type,
            wlan_intf_opcode_interface_state,
            wlan_intf_opcode_current_connection,
            wlan_intf_opcode_channel_number,
            wlan_intf_opcode_supported_infrastructure_auth_cipher_pairs,
            wlan_intf_opcode_supported_adhoc_auth_cipher_pairs,
            wlan_intf_opcode_supported_country_or_region_string_list,
            wlan_intf_opcode_current_operation_mode,
            wlan_intf_opcode_supported_safe_mode,
            wlan_intf_opcode_certified_safe_mode,
            wlan_intf_opcode_hosted_network_capable,
            /// <summary>
            /// The _end values mark the top of each range rather than real opcodes.
            /// </summary>
            wlan_intf_opcode_autoconf_end                           = 0x0fffffff,

            wlan_intf_opcode_msm_start                              = 0x10000100,
            /// <summary>
            /// Continues from msm_start, so statistics is 0x10000101 and rssi is 0x10000102.
            /// </summary>
            wlan_intf_opcode_statistics,
            wlan_intf_opcode_rssi,
            wlan_intf_opcode_msm_end                                = 0x1fffffff,

            /// <summary>
            /// The security and IHV ranges declare only their bounds.
            /// </summary>
            wlan_intf_opcode_security_start                         = 0x20010000,
            wlan_intf_opcode_security_end                           = 0x2fffffff,
            wlan_intf_opcode_ihv_start                              = 0x30000000,
            wlan_intf_opcode_ihv_end                                = 0x3fffffff
        }
    }
}
