/*
 * Creates a Bootstrapper at startup and runs it with the command-line arguments, then stops that
 * same instance on exit, so Stop depends on OnStartup having run first.
 */
namespace Pritebex
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private Bootstrapper _bootstrapper = null;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            this._bootstrapper = new Bootstrapper();
            this._bootstrapper.Run(e.Args);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            this._bootstrapper.Stop();
        }
    }
}
