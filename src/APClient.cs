using System;
using System.Linq;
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
                    int rowSize = Marshal.SizeOf(typeof(MIB_IPNETROW));
                    for (int i = 0; i < count; i++)
                    {
                        MIB_IPNETROW row = (MIB_IPNETROW)Marshal.PtrToStructure(new IntPtr(table.ToInt64() + 4 + i * rowSize), typeof(MIB_IPNETROW));
                        string rowMacAddress = string.Join("-", row.bPhysAddr.Take(6).Select(b => b.ToString("x2")));
                        if (row.dwPhysAddrLen == 6 && rowMacAddress == macAddress)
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
