/*
 * Reads optional settings from a current-user registry key and returns a fallback when a value is
 * missing or unusable: null for Log and Culture, and 4 for the peer limit.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace Pritebex
{
    public static class Settings
    {
        private const string ROOT_PATH = "HKEY_CURRENT_USER\\Software\\Pritebex\\SoftAP";

        public static string Log
        {
            get
            {
                // Registry.GetValue returns null when the key is missing, and a value of any type
                // other than string also yields null.
                object log = Registry.GetValue(ROOT_PATH, "log", null);
                return log as string;
            }
        }

        public static CultureInfo Culture
        {
            get
            {
                try
                {
                    string l10n = Registry.GetValue(ROOT_PATH, "Culture", null) as string;
                    // An unknown culture name makes CultureInfo throw; the exception is caught, so
                    // callers get null and choose a culture themselves.
                    if (l10n != null)
                        return new CultureInfo(l10n);
                }
                catch (Exception e)
                {
                    Logging.Info("Not found the culture settings.");
                    Logging.Info(e.ToString());
                }

                return null;
            }
        }

        public static uint MaxNumberOfPeers
        {
            get
            {
                uint maxNumberOfPeers = 4;
                try
                {
                    // GetValue returns the supplied 0 when the key exists without this value, and
                    // null when the key itself is missing; both lead to the default. A DWORD of 8
                    // gives 8, while 0 or -3 gives 4, and a value of another type fails the int
                    // cast, is caught, and also gives 4.
                    object max = Registry.GetValue(ROOT_PATH, "MaxNumberOfPeers", 0);
                    int maxNumber = max == null ? -1 : (int) max;
                    if (maxNumber <= 0)
                    {
                        Logging.Warn("Invalid max number of peers settings.");
                        Logging.Info("Use the default max number of peers settings: 4");
                        maxNumberOfPeers = 4;
                    }
                    else
                    {
                        maxNumberOfPeers = (uint) maxNumber;
                    }
                }
                catch (Exception)
                {
                    Logging.Info("Not found the max number of peers settings.");
                    Logging.Info("Use the default max number of peers settings: 4");
                }

                return maxNumberOfPeers;
            }
        }
    }
}
