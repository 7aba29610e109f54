/*
 * Computes the largest margin allowed from the report unit in values[0] and the current height in
 * values[1]; values[2] is only counted.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraReports.UI;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    /// <summary>
    /// Convert to max measuration value
    /// </summary>
    public class MaxMarginConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double result = 0.0;
            // Without exactly three values, or with an unset unit, the result stays 0; values[1]
            // must be a boxed double or the cast throws.
            if (values.Length == 3 && values[0] != DependencyProperty.UnsetValue)
            {
                ReportUnit unit = (ReportUnit)values[0];
                double marginSupHeight = (double)values[1];
                double convert = unit == ReportUnit.TenthsOfAMillimeter ? 25.4 : 1;
                // The room left under 200 is divided by 100 and multiplied by 25.4 for
                // TenthsOfAMillimeter. A height of 50 gives 1.5, or 38.1 in millimeter mode, and a
                // height of 200 or more gives 0.
                result = 200.0 > marginSupHeight ? (200d - marginSupHeight) / 100d * convert : 0;
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
