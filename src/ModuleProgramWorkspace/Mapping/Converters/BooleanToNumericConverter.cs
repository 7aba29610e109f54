using System;
using System.Windows;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters
{
    /// <summary>
    /// Convert Boolean type to numeric type
    /// </summary>
    public class BooleanToNumericConverter : IValueConverter
    {
        /// <summary>
        /// Convert bool value to string value("1" or "0")
        /// </summary>
        /// <param name="value">region value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter, not used</param>
        /// <param name="culture">culture, not used</param>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is bool)
            {
                bool bValue = (bool)value;
                if (!bValue)
                    return "0";
                else
                    return "1";
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Convert string value("0" or "1") to bool value
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter, not used</param>
        /// <param name="culture">culture, not used</param>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (value.ToString().Equals("1", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                else if (value.ToString().Equals("0", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return null;
        }


    }

}
