using System;
using System.Diagnostics;
using System.IO;

namespace Pritebex
{
    /// <summary>
    /// Appends timestamped lines to the file that the "log" setting names, or to Trace when it is
    /// not set. Safe to call from any thread.
    /// </summary>
    public static class Logging
    {
        private static readonly object SyncRoot = new object();
        private static readonly string LogFile = Settings.Log;

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Info(string format, params object[] args)
        {
            Write("INFO", string.Format(format, args));
        }

        public static void Warn(string message)
        {
            Write("WARN", message);
        }

        public static void Warn(string format, params object[] args)
        {
            Write("WARN", string.Format(format, args));
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Error(string format, params object[] args)
        {
            Write("ERROR", string.Format(format, args));
        }

        /// <summary>
        /// The message is written as it is, since exception texts may hold braces.
        /// </summary>
        private static void Write(string level, string message)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message);
            lock (SyncRoot)
            {
                if (string.IsNullOrEmpty(LogFile))
                {
                    Trace.WriteLine(line);
                }
                else
                {
                    File.AppendAllText(LogFile, line + Environment.NewLine);
                }
            }
        }
    }
}
