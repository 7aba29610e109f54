/*
 * Picks one of two localized strings by comparing the bound ManagementLevel with a minimum level
 * passed as the converter parameter. Both must be boxed ManagementLevel values or the casts throw.
 * ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class MinimumManagementLevelToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var resourceMinLevel = (ManagementLevel) parameter;
            var usedLevel = (ManagementLevel) value;
            // Uses the enum's numeric order, so a used level equal to the minimum also selects the
            // first string.
            return usedLevel >= resourceMinLevel
                ? LocalizationResources.ResourceManager.GetString("DisplayNotSelected")
                : LocalizationResources.ResourceManager.GetString("TMH2GDBmissingTitleInf3");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
