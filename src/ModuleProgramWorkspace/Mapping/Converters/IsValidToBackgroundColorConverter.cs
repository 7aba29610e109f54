/*
 * Maps a validity flag to a background brush: red when false, transparent when true.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters
{
    public class IsValidToBackgroundColorConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boolean; null or any other type makes the cast throw.
            if (!(bool)value)
            {
                return Brushes.Red;
            }
            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
