/*
 * Gives the text to display from two bound strings, preferring the second and falling back to the
 * first.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    public class FutureTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            // A string counts only if it is neither empty nor exactly "%". With any other number
            // of values, or when both strings fail, the result is an empty string.
            if(values.Length == 2)
            {
                string result = values[1] as string;
                if (!string.IsNullOrEmpty(result) && !result.Equals("%"))
                    return result;

                result = values[0] as string;
                if (!string.IsNullOrEmpty(result) && !result.Equals("%"))
                    return result;
            }
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

      }
}
