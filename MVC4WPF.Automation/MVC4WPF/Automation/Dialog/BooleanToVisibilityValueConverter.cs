/*
 * Converts between a bool and a WPF Visibility for bindings. True shows the element and false
 * collapses it; the reverse maps Collapsed or Hidden to false and Visible to true. Input of the
 * wrong type, including null, yields DependencyProperty.UnsetValue instead of throwing.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace MVC4WPF.Automation.Dialog
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BooleanToVisibilityValueConverter : IValueConverter
    {
        #region Methods (2)

        // Public Methods (2) 

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Visible;
            try
            {
                if (!((bool)value))
                {
                    result = Visibility.Collapsed;
                }
            }
            catch (Exception)
            {
                // UnsetValue tells the binding engine that no value was produced, so it falls back
                // instead of failing.
                return DependencyProperty.UnsetValue;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result = true;
            try
            {
                Visibility visibility = (Visibility)value;
                // Hidden also maps to false, so a round trip from Hidden comes back as Collapsed.
                if (visibility == Visibility.Collapsed || visibility == Visibility.Hidden)
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
            return result;
        }
        #endregion Methods

    }
}
