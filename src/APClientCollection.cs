using System.Collections.ObjectModel;

namespace Pritebex
{
    /// <summary>
    /// The clients connected to the hotspot.
    /// </summary>
    public class APClientCollection : ObservableCollection<APClient>
    {
    }
}
