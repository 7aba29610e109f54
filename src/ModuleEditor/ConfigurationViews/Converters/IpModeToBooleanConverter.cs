using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Converters
{
    /// <summary>
    /// Checks the radio button of the Ethernet port's address mode (the parameter) and sets that mode when it is checked.
    /// </summary>
    public class IpModeToBooleanConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IpMode && value.ToString() == (string)parameter;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true.Equals(value) ? Enum.Parse(typeof(IpMode), (string)parameter) : Binding.DoNothing;
        }
    }
}
