/*
 * One-way WPF binding converter that takes an object exposing a password and returns whether
 * ValidationHelper accepts that password.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Pritebex.Models;

namespace Pritebex
{
    public class ApPasswordValidationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IPasswordContainer container = value as IPasswordContainer;
            if(container != null)
            {
                return ValidationHelper.ValidateApPassword(container.Password);
            }

            // Anything that is not an IPasswordContainer, including null, counts as invalid.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
