/*
 * Combines one NetSharingManagerClass with in-memory state, querying connections and starting or
 * stopping sharing. The two id properties fall back to the parameter file when nothing has been
 * set in this instance, so ids from an earlier run can still be read. The started flag lives only
 * in memory, and its writes and the IsIcsEnabled read take a shared lock.
 */
using System.Collections.Generic;
using Pritebex;

namespace Pritebex.Net
{
    public class NetSharingService
    {
        public System.Collections.Generic.IEnumerable<INetConnectionProps> QueryConnections()
        {
            // Each enumeration uses a fresh manager and so a fresh adapter snapshot; nothing runs
            // until the caller starts iterating.
            foreach (INetConnection netCon in new NetSharingManagerClass().EnumEveryConnection)
                yield return _manager.get_NetConnectionProps(netCon);
        }

        public string IcsConnectedId
        {
            // After a restart the field is null, so the id comes from the first line of the file,
            // or is null if the file is missing; each such read opens the file again.
            get { return _icsConnectedId ?? _manager.StartICSParam.Key; }

            private set
            {
                _icsConnectedId = value;
            }
        }
        public bool IsIcsStarted { get; private set; }

        public string IcsHostedNetworkId
        {
            get { return _icsHostedNetworkId ?? _manager.StartICSParam.Value; }
            set
            {
                _icsHostedNetworkId = value;
            }
        }
        
        public void StartIcs(string connectedId,string hostedNetworkId)
        {
            // The ids and flag are recorded only when the service command succeeded; StartICS
            // throws when it fails.
            _manager.StartICS(connectedId, hostedNetworkId);
            lock (_syncRoot)
            {
                IcsConnectedId = connectedId;
                IcsHostedNetworkId = hostedNetworkId;
                IsIcsStarted = true;
            }
        }

        public void StopIcs()
        {
            // StopICS swallows its own errors, so the flag below becomes false even when the stop
            // command failed; the stored ids are not cleared.
            _manager.StopICS();
            lock (_syncRoot)
            {
                IsIcsStarted = false;
            }
        }

        public bool IsIcsEnabled
        {
            get
            {
                lock (_syncRoot)
                {
                    return IsIcsStarted;
                }
            }
        }

        public void StopBssIndication()
        {
            _manager.StopBssIndication();
        }

        public void ResumeBssIndication()
        {
            _manager.ResumeBssIndication();
        }

        private readonly NetSharingManagerClass _manager = new NetSharingManagerClass();
        private readonly object _syncRoot = new object();
        private string _icsConnectedId = null;
        private string _icsHostedNetworkId = null;
    }
}
