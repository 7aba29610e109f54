/*
 * Returns the symbol's top offset: 13 when the bound boolean is true, 0 otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class DisplayCommentsToSymbolTopPositionConverter : IValueConverter
    {
        /// <summary>
        /// A null or non-boolean value makes the unboxing cast throw.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // boolean part and the + value MUST be keep in sync with DisplayCommentsToSymbolHeightConverter
            return (bool)value ? 13 : 0; // 13 is the margin value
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
