using System;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    /// <summary>
    /// Converts the page setup's paper kind number to the paper kind offered, and back.
    /// </summary>
    [ValueConversion(typeof(int), typeof(PaperKind))]
    public class PaperKindConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int ? (PaperKind)(int)value : PaperKind.A4;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is PaperKind ? (int)(PaperKind)value : Binding.DoNothing;
        }
    }
}
