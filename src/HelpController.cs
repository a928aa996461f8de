using System.Windows;

namespace Pritebex
{
    /// <summary>
    /// Opens the help file of the current culture in the help window.
    /// </summary>
    public class HelpController
    {
        /// <summary>
        /// True when a help file exists.
        /// </summary>
        public bool CanShow
        {
            get { return ResourceManager.Current.GetHelpFile() != null; }
        }

        public void Show()
        {
            HelpWindow window = new HelpWindow();
            window.HelpFile = ResourceManager.Current.GetHelpFile();
            window.Owner = Application.Current.MainWindow;
            window.Show();
        }
    }
}
