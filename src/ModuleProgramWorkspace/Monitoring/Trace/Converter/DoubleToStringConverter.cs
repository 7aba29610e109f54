/*
 * One-way WPF value converter: a boxed double becomes its default ToString text, and any other
 * value, null included, is returned unchanged. ConvertBack throws NotSupportedException, so
 * bindings using this converter must not write back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.Converter
{
    public class DoubleToStringConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                return ((double)value).ToString();
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
