using System.Windows;

namespace Pritebex.Toolkit.Controls
{
    /// <summary>
    /// The base of the application's main window.
    /// </summary>
    public class PowerWindow : Window
    {
    }
}
