using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;

namespace Pritebex
{
    /// <summary>
    /// The connections that can be shared, as the window lists them.
    /// </summary>
    public class ConnectionCollection : ObservableCollection<NetworkInterface>
    {
        /// <summary>
        /// Brings the collection in line with the given interfaces, matched by Id: those gone are
        /// removed, new ones added, and those still there kept as they are, so a selection of one
        /// of them survives.
        /// </summary>
        public void Synchronize(IEnumerable<NetworkInterface> interfaces)
        {
            List<NetworkInterface> current = interfaces.ToList();

            for (int i = this.Count - 1; i >= 0; i--)
            {
                if (!current.Any(ni => ni.Id == this[i].Id))
                {
                    this.RemoveAt(i);
                }
            }

            foreach (NetworkInterface ni in current)
            {
                if (!this.Any(item => item.Id == ni.Id))
                {
                    this.Add(ni);
                }
            }
        }
    }
}
