/*
 * Takes a one-time snapshot of the IPv4 adapters when constructed and wraps each one in a
 * NetConnection. It exposes a count and an enumerator over them. Adapters added or removed later
 * are not seen until a new collection is built.
 */
using System.Collections.Generic;
using System.Collections;

namespace Pritebex.Net
{
    public class NetSharingEveryConnectionCollection : INetSharingEveryConnectionCollection
    {
        //Will be init by the constructor
        List<IP_ADAPTER_ADDRESSES> adaptors;

        List<INetConnection> connectionList = new List<INetConnection>();

        //Retrieves network connection information
        public NetSharingEveryConnectionCollection()
        {
            adaptors = Iphlpapi.getIPAddresses();

            foreach (var item in adaptors)
            {
                // The order follows getIPAddresses, which is reversed relative to the native list.
                connectionList.Add(new NetConnection(item));
            }
        }

        public int Count
        {
            get { return connectionList.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return connectionList.GetEnumerator();
        }
    }
}
