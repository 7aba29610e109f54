/*
 * Binding converter that shows the absolute value of a number. The value's text is parsed as an
 * Int32, so "-12" gives 12, while text that does not parse, such as "3.5", gives 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class IntToAbsoluteConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Int32 intValue;
            if (Int32.TryParse(value.ToString(), out intValue))
            {
                return Math.Abs(intValue);
            }
            else
            {
                return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter works one way only; converting back throws.
            throw new NotSupportedException();
        }
    }
}
