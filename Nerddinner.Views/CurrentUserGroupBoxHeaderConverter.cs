/*
 * Turns a WPF binding value into a group box header: a string is appended after "Current User - ",
 * and anything else gives the plain "Current User" label.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Nerddinner.Views
{
    public class CurrentUserGroupBoxHeaderConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null fails this type test, so a missing user gets the bare label.
            if (value is String)
            {
                return string.Format("Current User - {0}", (value as string));
            }
            return "Current User";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter only works one way, so a binding that writes back through it will
            // throw.
            throw new NotSupportedException();
        }

        #endregion
    }
}
