using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    /// <summary>
    /// Shows a monitored decimal value with a dot as decimal separator, whatever the culture, and reads a
    /// typed value with a dot or a comma. A typed text that is no number of the value's type is refused
    /// (an exception, reported by the binding's validation).
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class ComaToDotConverter : IValueConverter
    {
        /// <summary>
        /// Gets the text of a value, with a dot as decimal separator.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString().Replace(',', '.');
        }

        /// <summary>
        /// Reads a typed text, its comma taken as a dot, as a value of the bound type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value == null ? string.Empty : value.ToString().Trim().Replace(',', '.');
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type == typeof(string) || type == typeof(object))
            {
                return text;
            }

            if (text.Length == 0 && type != targetType)
            {
                return null;
            }

            return System.Convert.ChangeType(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
        }
    }
}
