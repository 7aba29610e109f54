/*
 * Tells a binding whether the current management level reaches the level named in the converter
 * parameter, returning true when it is equal or higher.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    public class IsFeatureAvailableFollowingFunctionnalLevelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value == null || parameter == null)
            {
                throw new InvalidOperationException();
            }

            // Both sides go through their string form with case ignored, so enum values, names or
            // numeric text all work; an unknown name makes Enum.Parse throw.
            var currentLevel = Enum.Parse(typeof(ManagementLevel), value.ToString(), true);

            var levelParameter = Enum.Parse(typeof(ManagementLevel), parameter.ToString(), true);

            return (ManagementLevel)currentLevel >= (ManagementLevel)levelParameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
