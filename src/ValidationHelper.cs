/*
 * Holds the access point name and password rules used by the converters and the view model, plus a
 * generator for a default name that satisfies the name rule.
 */
using System.Text.RegularExpressions;
using System;

namespace Pritebex
{
    public static class ValidationHelper
    {
        private const string NAME_PREFIX = "HotSpot";
        private const string NAME_PATTERN = "^[a-zA-Z0-9_]+$";

        private const string PASSWORD_PATTERN = @"^[a-zA-Z0-9\s_~!@#%&,;:<>\.\*\-\+\=\|\{\}\?\'\\\$\(\)\^\/\`\[\]""]+$";

        public static string GetRandomValidApName()
        {
            Random random = new Random();
            // Next(0, 99) excludes 99, so names run from HotSpot0 to HotSpot98, and all of them
            // pass ValidateApName.
            return string.Format("{0}{1}", NAME_PREFIX, random.Next(0, 99));
        }

        public static bool ValidateApName(string s)
        {
            // A valid name has 1 to 31 ASCII letters, digits or underscores.
            return s != null &&
                   s.Length > 0 && s.Length < 32 &&
                   Regex.IsMatch(s, NAME_PATTERN);
        }

        public static bool ValidateApPassword(string s)
        {
            // 8 to 63 characters, the length of a WPA2 passphrase.
            return s != null &&
                   s.Length > 7 && s.Length < 64 &&
                    Regex.IsMatch(s, PASSWORD_PATTERN);
        }
    }
}
