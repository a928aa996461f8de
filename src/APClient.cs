using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Pritebex.Net;

namespace Pritebex
{
    /// <summary>
    /// A client connected to the hotspot: its MAC address, the IPv4 address that the ARP table holds
    /// for it and its host name.
    /// </summary>
    public class APClient
    {
        public string MacAddress { get; private set; }

        public string IPAddress { get; private set; }

        public string HostName { get; private set; }

        /// <summary>
        /// True once the client's IP address was found.
        /// </summary>
        public bool IsValid
        {
            get { return IPAddress != null; }
        }

        public static APClient FromMacAddress(DOT11_MAC_ADDRESS macAddress)
        {
            APClient client = new APClient();
            client.MacAddress = macAddress.ToString();

            System.Net.IPAddress address = FindIPAddress(client.MacAddress);
            if (address != null)
            {
                client.IPAddress = address.ToString();
                try
                {
                    client.HostName = Dns.GetHostEntry(address).HostName;
                }
                catch (SocketException e)
                {
                    Logging.Warn("Unable to resolve the host name of {0}: {1}", client.IPAddress, e.Message);
                }
            }

            return client;
        }

        /// <summary>
        /// Looks the MAC address, in DOT11_MAC_ADDRESS's ToString form, up in the ARP table.
        /// </summary>
        private static System.Net.IPAddress FindIPAddress(string macAddress)
        {
            uint size = 0;
            // The first call passes no buffer and only reports the size it needs.
            Iphlpapi.GetIpNetTable(IntPtr.Zero, ref size, false);
            IntPtr table = Marshal.AllocHGlobal((int)size);
            try
            {
                if (Iphlpapi.GetIpNetTable(table, ref size, false) == ERROR.ERROR_SUCCESS)
                {
                    int count = Marshal.ReadInt32(table);
                    int rowSize = MarshalHelper.GetSizeOf<MIB_IPNETROW>();
                    for (int i = 0; i < count; i++)
                    {
                        IntPtr rowPtr = new IntPtr(table.ToInt64() + 4 + i * rowSize);
                        MIB_IPNETROW row = MarshalHelper.ToStructure<MIB_IPNETROW>(rowPtr);
                        // bPhysAddr (8 bytes at offset 8) has DOT11_MAC_ADDRESS's layout, so both
                        // addresses are printed by the same Format.
                        DOT11_MAC_ADDRESS rowMacAddress = MarshalHelper.ToStructure<DOT11_MAC_ADDRESS>(new IntPtr(rowPtr.ToInt64() + 8));
                        if (row.dwPhysAddrLen == 6 && rowMacAddress.ToString() == macAddress)
                        {
                            return new System.Net.IPAddress(row.dwAddr);
                        }
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(table);
            }

            return null;
        }
    }
}
