/*
 * Turns a boolean into the localized word-size label for a function block preset: true gives the
 * double-word text, and false gives the single-word text. Null or non-boolean values give an empty
 * string. The converter is display only, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class FunctionBlockPresetWordConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is bool)
            {
                var doubleWordValue = (bool)value;

                if (doubleWordValue)
                {
                    return LocalizationResources.functionBlockPropertyPresetDoubleWord;
                }
                return LocalizationResources.functionBlockPropertyPresetSingleWord;
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
