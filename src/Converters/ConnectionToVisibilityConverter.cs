using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Shows the half link of a ladder cell that goes in a direction (the parameter: Up, Down, Left or Right)
    /// when the cell's connections hold it.
    /// </summary>
    public class ConnectionToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Connections direction;
            return value is Connections && parameter != null && Enum.TryParse(parameter.ToString(), out direction)
                && ((Connections)value & direction) != 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
