/*
 * Negates a bool in both directions, treating null or any non-bool input as false, so such input
 * becomes true.
 */
using System;
using System.Windows.Data;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var boolValue = value is bool ? (bool)value : false;

            return !boolValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var boolValue = value is bool ? (bool)value : false;

            return !boolValue;
        }
    }
}
