using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Tells whether the field of a ladder element given as the parameter (1 its operand) is being typed
    /// (the element's <c>EditionIndex</c>), and back: typed gives that field, no longer typed none (-1).
    /// </summary>
    public class EditionIndexToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int && parameter != null && (int)value == int.Parse(parameter.ToString(), CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value && parameter != null ? int.Parse(parameter.ToString(), CultureInfo.InvariantCulture) : -1;
        }
    }
}
