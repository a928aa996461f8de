/*
 * Builds adapter entries in managed code and checks the connection properties
 * NetConnection.GetProps derives from them. Name and DeviceName both come from FriendlyName, Guid
 * from AdapterName, and IfType passes through unchanged. The operational status chooses the
 * connection status, and the interface type chooses the media type. A separate test checks that
 * the managed IP_ADAPTER_ADDRESSES layout matches the native one.
 */
using System;
using System.Runtime.InteropServices;
using Pritebex.Net;
using Xunit;

namespace HotSpot.Tests
{
    /// <summary>
    /// Listing the connections: each adapter that GetAdaptersAddresses reports becomes a
    /// connection's properties through NetConnection.GetProps.
    /// </summary>
    public class NetConnectionTests
    {
        /// <summary>
        /// Only name, friendly name, type and status are set; every other field keeps its default.
        /// </summary>
        private static INetConnectionProps GetProps(IF_TYPE type, IF_OPER_STATUS status)
        {
            IP_ADAPTER_ADDRESSES adapter = new IP_ADAPTER_ADDRESSES();
            adapter.AdapterName = "{4D36E972-E325-11CE-BFC1-08002BE10318}";
            adapter.FriendlyName = "Ethernet 2";
            adapter.IfType = type;
            adapter.OperStatus = status;
            return new NetConnection(adapter).GetProps();
        }

        [Fact]
        public void AdapterBecomesConnectionProps()
        {
            INetConnectionProps props = GetProps(IF_TYPE.IF_TYPE_IEEE80211, IF_OPER_STATUS.IfOperStatusUp);

            Assert.Equal("Ethernet 2", props.Name);
            Assert.Equal("Ethernet 2", props.DeviceName);
            Assert.Equal("{4D36E972-E325-11CE-BFC1-08002BE10318}", props.Guid);
            Assert.Equal(IF_TYPE.IF_TYPE_IEEE80211, props.IfType);
            Assert.Equal(tagNETCON_STATUS.NCS_CONNECTED, props.Status);
        }

        [Fact]
        public void StatusAndMediaTypeFollowTheAdapter()
        {
            // Dormant maps to hardware disabled, Down to disconnected, and Up (above) to
            // connected.
            Assert.Equal(tagNETCON_STATUS.NCS_HARDWARE_DISABLED, GetProps(IF_TYPE.IF_TYPE_OTHER, IF_OPER_STATUS.IfOperStatusDormant).Status);
            Assert.Equal(tagNETCON_STATUS.NCS_DISCONNECTED, GetProps(IF_TYPE.IF_TYPE_OTHER, IF_OPER_STATUS.IfOperStatusDown).Status);

            Assert.Equal(tagNETCON_MEDIATYPE.NCM_PPPOE, GetProps(IF_TYPE.IF_TYPE_PPP, IF_OPER_STATUS.IfOperStatusUp).MediaType);
            Assert.Equal(tagNETCON_MEDIATYPE.NCM_ISDN, GetProps(IF_TYPE.IF_TYPE_BASIC_ISDN, IF_OPER_STATUS.IfOperStatusUp).MediaType);
            Assert.Equal(tagNETCON_MEDIATYPE.NCM_TUNNEL, GetProps(IF_TYPE.IF_TYPE_TUNNEL, IF_OPER_STATUS.IfOperStatusUp).MediaType);
            // Ethernet has no special media type here, so it maps to NCM_NONE.
            Assert.Equal(tagNETCON_MEDIATYPE.NCM_NONE, GetProps(IF_TYPE.IF_TYPE_ETHERNET_CSMACD, IF_OPER_STATUS.IfOperStatusUp).MediaType);
        }

        [Fact]
        public void AdapterEntryIsReadWithTheNativeLayout()
        {
            // GetAdaptersAddresses lays out ULONG ZoneIndices[16] and then the FirstPrefix pointer.
            int firstPrefix = (int)Marshal.OffsetOf<IP_ADAPTER_ADDRESSES>("ZoneIndices") + 16 * sizeof(uint);
            // AllocHGlobal does not clear memory, so the buffer is zeroed first. The string fields
            // then read from null pointers instead of garbage.
            IntPtr buffer = Marshal.AllocHGlobal(256);
            try
            {
                Marshal.Copy(new byte[256], 0, buffer, 256);
                // A marker value is written where the native layout puts FirstPrefix. If
                // ZoneIndices had a different length or packing in the managed struct, FirstPrefix
                // would be read from another offset and the assert would fail.
                Marshal.WriteIntPtr(buffer, firstPrefix, new IntPtr(0x1234));

                IP_ADAPTER_ADDRESSES adapter = Marshal.PtrToStructure<IP_ADAPTER_ADDRESSES>(buffer);

                Assert.Equal(new IntPtr(0x1234), adapter.FirstPrefix);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
