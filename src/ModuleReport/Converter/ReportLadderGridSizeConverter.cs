/*
 * Turns a ladder size counted in cells into layout units by multiplying it by the ladder cell
 * width or cell height.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    
    public class ReportLadderGridSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,CultureInfo culture)
        {
            if (value is int)
            {
                // Only a parameter of "Width", in any case, uses CellWidth, so 4 cells give 4 ×
                // CellWidth. A null parameter or any other string uses CellHeight, and a non-int
                // value gives 0.
                if (parameter != null && string.Compare((string)parameter, "Width", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return (int)value * LadderSettings.CellWidth;
                }
                else
                {
                    return (int)value * LadderSettings.CellHeight;
                }
            }
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter,CultureInfo culture)
        {
            return null;
        }
    }
}
