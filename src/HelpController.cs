using System;
using System.Windows;

namespace Pritebex
{
    /// <summary>
    /// Opens the help file of the current culture in the help window.
    /// </summary>
    public class HelpController
    {
        /// <summary>
        /// Looked up once: CanShow runs on every command requery, and each lookup probes the disk
        /// and logs the files it misses.
        /// </summary>
        private readonly Lazy<string> _helpFile = new Lazy<string>(() => ResourceManager.Current.GetHelpFile());

        /// <summary>
        /// True when a help file exists.
        /// </summary>
        public bool CanShow
        {
            get { return _helpFile.Value != null; }
        }

        public void Show()
        {
            HelpWindow window = new HelpWindow();
            window.HelpFile = _helpFile.Value;
            window.Owner = Application.Current.MainWindow;
            window.Show();
        }
    }
}
