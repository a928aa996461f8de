using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;

namespace Pritebex
{
    public static class Extensions
    {
        /// <summary>
        /// The DataFormats name that TextRange.Load takes for the file's extension: .rtf, .xaml,
        /// and plain text for the rest (.txt).
        /// </summary>
        public static string GetFileFormat(this string filename)
        {
            switch (Path.GetExtension(filename).ToLowerInvariant())
            {
                case ".rtf":
                    return DataFormats.Rtf;
                case ".xaml":
                    return DataFormats.Xaml;
                default:
                    return DataFormats.Text;
            }
        }

        /// <summary>
        /// Bluetooth network adapters name Bluetooth in their description.
        /// </summary>
        public static bool IsBluetoothDevice(this NetworkInterface networkInterface)
        {
            return networkInterface.Description.IndexOf("Bluetooth", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The absolute pack URI of a resource compiled into the assembly, for example
        /// pack://application:,,,/HotSpot;component/Resources/L10N/MainWindow.en-US.xaml.
        /// </summary>
        public static Uri GetFullPackUri(this Assembly assembly, string path)
        {
            return new Uri(string.Format("pack://application:,,,/{0};component/{1}", assembly.GetName().Name, path), UriKind.Absolute);
        }

        /// <summary>
        /// Clicks the button as a user would, raising Click and running its Command; does nothing
        /// while the button is disabled.
        /// </summary>
        public static void PerformClick(this Button button)
        {
            if (button.IsEnabled)
            {
                IInvokeProvider invoker = (IInvokeProvider)new ButtonAutomationPeer(button).GetPattern(PatternInterface.Invoke);
                invoker.Invoke();
            }
        }
    }
}
