/*
 * Maps a ToolsType bound value to a bool by checking it against the ToolsType passed as the
 * converter parameter. ConvertBack returns that parameter only for true, so each bool-bound
 * control selects one tool.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Converters
{
    internal class DisplayToolToBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // If either object is null or not a ToolsType, UnsetValue is returned.
            if (parameter is ToolsType && value is ToolsType)
            {
                return ((ToolsType)parameter == (ToolsType)value);
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is ToolsType)
            {
                var check = (bool)value;
                // False yields UnsetValue, so the bound tool is not cleared.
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
