/*
 * Returns the symbol height: 14 when the bound boolean is true, 28 otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class DisplayCommentsToSymbolHeightConverter : IValueConverter
    {
        /// <summary>
        /// A null or non-boolean value makes the unboxing cast throw.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // boolean part and the + value MUST be keep in sync with DisplayCommentsToSymbolTopPositionConverter
            return (bool)value ? 14 : 28; // 14 + x = 28
        }

        /// <summary>
        /// The binding is one-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
