using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Pritebex.Toolkit
{
    public static class DispatcherHelper
    {
        /// <summary>
        /// Returns once the application's dispatcher is shutting down. On the dispatcher's own
        /// thread it keeps the dispatcher working meanwhile, so that queued work can finish and
        /// start the shutdown.
        /// </summary>
        public static void WaitForShutdown()
        {
            Dispatcher dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                DispatcherFrame frame = new DispatcherFrame();
                dispatcher.ShutdownStarted += (s, e) => frame.Continue = false;
                if (!dispatcher.HasShutdownStarted)
                {
                    Dispatcher.PushFrame(frame);
                }
            }
            else
            {
                ManualResetEvent shutdownStarted = new ManualResetEvent(false);
                dispatcher.ShutdownStarted += (s, e) => shutdownStarted.Set();
                if (!dispatcher.HasShutdownStarted)
                {
                    shutdownStarted.WaitOne();
                }
            }
        }
    }
}
