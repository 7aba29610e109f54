/*
 * Turns a bool into a Grid row height: true gives the row a 1* share of the free space, and false
 * collapses it to zero pixels; a null or non-bool value makes the cast throw.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    [ValueConversion(typeof(bool), typeof(GridLength))]
    public class BooleanToGridRowHeightConverter : IValueConverter
    {
        #region Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? new GridLength(1, GridUnitType.Star) : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion Methods
    }
}
