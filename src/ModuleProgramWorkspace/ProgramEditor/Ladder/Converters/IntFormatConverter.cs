/*
 * Formats a 16-bit unsigned value as IEC-style literal text. The parameter must be exactly the
 * string "BIN" or "HEX", in that case.
 */
using System;
using System.Globalization;
using System.Windows.Data;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class IntFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ushort ushortValue;
            if (parameter != null && value != null)
            {
                if (ushort.TryParse(value.ToString(), out ushortValue) && Equals(parameter, "BIN"))
                {
                    // Pads to all 16 bits, so 5 gives "2#0000000000000101".
                    return string.Format("2#{0}", System.Convert.ToString(ushortValue, 2).PadLeft(16, '0'));
                }
                if (ushort.TryParse(value.ToString(), out ushortValue) && Equals(parameter, "HEX"))
                {
                    // Uppercase hex with no padding, so 255 gives "16#FF". Values outside 0 to
                    // 65535 fail to parse and give an empty string.
                    return string.Format("16#{0:X}", ushortValue);
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
