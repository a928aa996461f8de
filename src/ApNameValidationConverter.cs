/*
 * One-way WPF binding converter that turns a bound access point name into a boolean saying whether
 * ValidationHelper accepts it.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pritebex
{
    public class ApNameValidationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value becomes null, which ValidateApName rejects.
            string s = value as string;
            return ValidationHelper.ValidateApName(s);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
