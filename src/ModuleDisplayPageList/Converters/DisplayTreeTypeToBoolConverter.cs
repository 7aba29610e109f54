/*
 * Maps an ApplicationOwnerType bound value to a bool by comparing it with the ApplicationOwnerType
 * given as the converter parameter. On the way back it turns true into that parameter, so a
 * bool-bound control can show and pick one owner type.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.Converters
{
    internal class DisplayTreeTypeToBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both objects must be ApplicationOwnerType; a null or other type gives UnsetValue
            // instead of false.
            if (parameter is ApplicationOwnerType && value is ApplicationOwnerType)
            {
                return ((ApplicationOwnerType)parameter == (ApplicationOwnerType)value);
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is ApplicationOwnerType)
            {
                // A value that is not a bool, such as null, makes this cast throw.
                var check = (bool)value;
                // Only true writes the parameter back; false returns UnsetValue, so clearing the
                // control leaves the source unchanged.
                if (check)
                {
                    return parameter;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
