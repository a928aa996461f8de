/*
 * Checks that Synchronize matches interfaces by Id, not by reference. Two snapshots are taken with
 * the same Ids, and the collection is synchronized against the second one. It must still hold the
 * first snapshot's objects, which would be lost if they were replaced.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Pritebex;
using Xunit;

namespace HotSpot.Tests
{
    /// <summary>
    /// The connection list's refresh keeps the interfaces that are still there, so the window's
    /// selection survives it.
    /// </summary>
    public class ConnectionCollectionTests
    {
        [Fact]
        public void SynchronizeKeepsPresentRemovesGoneAndAddsNew()
        {
            NetworkInterface[] first = NetworkInterface.GetAllNetworkInterfaces();
            NetworkInterface[] second = NetworkInterface.GetAllNetworkInterfaces();
            ConnectionCollection connections = new ConnectionCollection();

            connections.Synchronize(first);
            Assert.Equal(first, connections);

            connections.Synchronize(second);
            // Reference comparison proves the first snapshot's objects were kept, not swapped.
            Assert.Equal(first, connections, ReferenceEqualityComparer.Instance);

            connections.Synchronize(second.Skip(1).ToList());
            Assert.Equal(first.Skip(1), connections, ReferenceEqualityComparer.Instance);

            connections.Synchronize(second);
            // The re-added interface comes from the second snapshot and sits at the end, because
            // new entries are appended.
            Assert.Equal(first.Skip(1).Concat(second.Take(1)), connections, ReferenceEqualityComparer.Instance);
        }
    }
}
