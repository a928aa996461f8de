using System.Windows;
using Pritebex.Toolkit;

namespace Pritebex
{
    /// <summary>
    /// Sets up the services and shows the main window at startup.
    /// </summary>
    public class Bootstrapper
    {
        public void Run(string[] args)
        {
            Logging.Info("Application starting...");
            ServiceLocator.Register<HelpController>(new HelpController());

            // The dictionary is loaded first, since it may switch ResourceManager's culture, which
            // the help file lookup behind the model's HelpCommand then uses.
            MainWindow window = new MainWindow();
            window.Resources.MergedDictionaries.Add(ResourceManager.Current.GetLocalizationResource("MainWindow"));
            window.FlowDirection = ResourceManager.Current.FlowDirection;
            // The model captures SynchronizationContext.Current, so it is created here on the UI
            // thread.
            window.DataContext = new MainWindowModel();

            Application.Current.MainWindow = window;
            window.Show();
        }

        public void Stop()
        {
            Logging.Info("Application exit.");
        }
    }
}
