/*
 * Maps a nullable bool to true only when it is non-null and equal to the bool given as the
 * converter parameter, so a null value gives false.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    [ValueConversion(typeof(bool?), typeof(bool))]
    public class NullableBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must read "True" or "False" in any case, or bool.Parse throws.
            bool param= bool.Parse(parameter.ToString());
            return (value != null) && !((bool)value ^ param); 
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool param = bool.Parse(parameter.ToString());
            // Returns whether the control's value equals the parameter: with "False", a true value
            // stores false.
            return !((bool)value ^ param);
        }
     }
}
