using System;
using System.Runtime.InteropServices;
using Pritebex.Net;
using Pritebex.Net.WlanApi;
using Xunit;

namespace HotSpot.Tests
{
    /// <summary>
    /// The hosted network's status and clients, read from the buffer that
    /// WlanHostedNetworkQueryStatus returns, and its client handle.
    /// </summary>
    public class WlanHostedNetworkStatusTests
    {
        [Fact]
        public void StatusBufferGivesStateDeviceAndPeers()
        {
            Guid deviceId = new Guid("0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0");
            // The fixed part is 40 bytes; each peer entry (MAC address, padding, auth state) is 12.
            IntPtr buffer = Marshal.AllocHGlobal(64);
            try
            {
                for (int i = 0; i < 64; i++)
                {
                    Marshal.WriteByte(buffer, i, 0xEE);
                }
                Marshal.WriteInt32(buffer, 0, 2);
                Marshal.Copy(deviceId.ToByteArray(), 0, buffer + 4, 16);
                Marshal.WriteInt32(buffer, 36, 2);
                Marshal.Copy(new byte[] { 0x0a, 0x1b, 0x2c, 0x3d, 0x4e, 0x5f }, 0, buffer + 40, 6);
                Marshal.WriteInt32(buffer, 48, 1);
                Marshal.Copy(new byte[] { 0x60, 0x71, 0x82, 0x93, 0xa4, 0xb5 }, 0, buffer + 52, 6);
                Marshal.WriteInt32(buffer, 60, 1);

                WlanHostedNetworkStatus status = new WlanHostedNetworkStatus(new SafeNativeMethods.WLAN_HOSTED_NETWORK_STATUS(buffer));

                Assert.Equal(WlanHostedNetworkState.Active, status.State);
                Assert.Equal(deviceId, status.DeviceId);
                Assert.Equal(2, status.Peers.Count);
                Assert.Equal("0a-1b-2c-3d-4e-5f", status.Peers[0].MacAddress.ToString());
                Assert.Equal("60-71-82-93-a4-b5", status.Peers[1].MacAddress.ToString());
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void FailedOpenLeavesTheFinalizerNothingToClose()
        {
            // wlanapi.dll is missing here, so opening the handle fails in the constructor.
            Assert.ThrowsAny<Exception>(() => new WlanHostedNetwork());

            // A close attempt on the finalizer thread would end the test process.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
