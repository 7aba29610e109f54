/*
 * Formats the localized margin hint for the chosen report unit, giving the same amount either as 2
 * inches or as 50.8 millimeters (2 × 25.4).
 */
using System;
using System.Windows.Data;
using System.Globalization;
using DevExpress.XtraReports.UI;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    public class MarginInfoConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so a value that is not a ReportUnit throws.
            ReportUnit unit = (ReportUnit)value;
            // Every unit other than HundredthsOfAnInch is described in millimeters, and the unit
            // word is lowercased with the current culture.
            if (unit != ReportUnit.HundredthsOfAnInch)
            {
                return string.Format(LocalizationResources.InfoMargin, 50.8, LocalizationResources.ReportUnitMillimeters.ToLower(CultureInfo.CurrentCulture));
            }

            return string.Format(LocalizationResources.InfoMargin, 2, LocalizationResources.ReportUnitInches.ToLower(CultureInfo.CurrentCulture));
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
        }
}
