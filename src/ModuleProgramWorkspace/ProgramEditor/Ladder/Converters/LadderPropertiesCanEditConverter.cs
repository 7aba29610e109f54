/*
 * Grants edit rights only when all three bound booleans line up: the first is false, and the
 * second and third are true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class LadderPropertiesCanEditConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: (false, true, true) gives true. Any wrong count, null or non-boolean value
            // gives false, so editing stays off while bindings settle.
            if (values != null && values.Length == 3 && 
                values[0] is bool && 
                values[1] is bool && 
                values[2] is bool)
            {
                var isOnline = (bool)values[0];
                var isCreationMode = (bool) values[1];
                var isInputsOutputsMandatory = (bool)values[2];

                return !isOnline && isCreationMode && isInputsOutputsMandatory;
            }

            return false;
        }

        /// <summary>
        /// The binding is one-way only.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
