/*
 * Decides whether page property controls are enabled from two or three boolean flags bound
 * together in a multi-binding. Malformed input defaults to enabled. Otherwise the result is true
 * only while no add-event mode flag is set.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.Converters
{
    public class EnablePagePropertiesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any count other than two or three values, or a non-boolean in the first two slots,
            // leaves the controls enabled.
            if (values.Length != 2 && values.Length != 3)
	        {
                return true;
	        }

            if (!(values[0] is bool))
	        {
                return true;
	        }

            if (!(values[1] is bool))
	        {
                return true;
	        }

            var isAddEvenButton = (bool) values[0];
            var isAddEvenText = (bool) values[1];
            
            // Verify if is not to show TbLoadFactory
            if (values.Length == 2)
            {
                return !isAddEvenButton && !isAddEvenText;
            }

            if (!(values[2] is bool))
            {
                return true;
            }

            // Verify if the project is in a state that allows changes
            if (SoMachineBasicContext.Instance.CurrentProject.ManagementLevel < ProjectManagementLevels.LockedByNotCommunicating)
            {
                return true;
            }
            var isAddEventLoadFactory = (bool)values[2];

            // Reached only when the project management level is at or above
            // LockedByNotCommunicating. For example, the flags false, true, false give false,
            // which disables the page properties.
            return !isAddEvenButton && !isAddEvenText && !isAddEventLoadFactory;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
