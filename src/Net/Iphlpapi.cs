/*
 * Lists the system's IPv4 network adapters through the Windows IP Helper GetAdaptersAddresses
 * call, copying each native adapter record into a managed IP_ADAPTER_ADDRESSES value.
 * getIPAddresses calls the API twice: first with no buffer to learn the size it needs, then with
 * an unmanaged buffer of that size. It then walks the records as a linked list through each one's
 * Next pointer and frees the buffer before returning.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Pritebex.Net
{
    /// <summary>
    /// APIs used to retrieve network connection information.
    /// </summary>
    public class Iphlpapi
    {
        //https://msdn.microsoft.com/en-us/library/windows/desktop/aa366066(v=vs.85).aspx

        public static readonly int MAX_ADAPTER_ADDRESS_LENGTH = 8;
        public static readonly int MAX_ADAPTER_NAME_LENGTH = 256;

        #region import APIs

        //PInvoke methods

        //GetAdaptersAddresses
        //https://msdn.microsoft.com/en-us/library/windows/desktop/aa365915(v=vs.85).aspx
        [DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersAddresses")]
        public static extern ERROR GetAdaptersAddresses(uint Family, uint Flags, IntPtr Reserved, IntPtr pAdapterAddresses, ref uint pOutBufLen);

        //GetIpNetTable: the ARP table, a DWORD count followed by that many MIB_IPNETROW entries.
        [DllImport("iphlpapi.dll", EntryPoint = "GetIpNetTable")]
        public static extern ERROR GetIpNetTable(IntPtr pIpNetTable, ref uint pdwSize, bool bOrder);

        #endregion import APIs

        /// <summary>
        /// Gets the ip adapter addresses information of current system.
        /// </summary>
        public static List<IP_ADAPTER_ADDRESSES> getIPAddresses()
        {
            List<IP_ADAPTER_ADDRESSES> lstAddrs = new List<IP_ADAPTER_ADDRESSES>();

            uint len = 0;

            // With a null buffer and a zero length, the call reports ERROR_BUFFER_OVERFLOW and
            // writes the byte count it needs into len; any other result skips the block and
            // returns an empty list.
            ERROR ret_code = GetAdaptersAddresses((uint)ADDRESS_FAMILY.AF_INET, 0, IntPtr.Zero, IntPtr.Zero, ref len);

            if (ERROR.ERROR_BUFFER_OVERFLOW == ret_code)
            {
                // The finally block frees this buffer even when the second call fails or
                // marshalling throws.
                IntPtr ptr = Marshal.AllocHGlobal((int)len);

                try
                {
                    // If this call does not succeed, for example because the required size grew
                    // between the two calls, nothing is read and the list stays empty.
                    ret_code = GetAdaptersAddresses((uint)ADDRESS_FAMILY.AF_INET, 0, IntPtr.Zero, ptr, ref len);

                    if (ret_code == ERROR.ERROR_SUCCESS)
                    {
                        for (IntPtr next = ptr; next != IntPtr.Zero; )
                        {
                            IP_ADAPTER_ADDRESSES adapter = (IP_ADAPTER_ADDRESSES)Marshal.PtrToStructure(next, typeof(IP_ADAPTER_ADDRESSES));
                            // Inserting at the front reverses the native order: adapters A, B, C
                            // come back as C, B, A.
                            lstAddrs.Insert(0, adapter);
                            // A zero Next on the last record ends the loop.
                            next = adapter.Next;
                        }
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }

            return lstAddrs;
        }
    }
}
