namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    using System;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

    /// <summary>
    /// Represents the ColumnToLeftConverter object which allow User to convert a number of cells to a left offset
    /// </summary>
    public class ColumnToLeftConverter : IValueConverter
    {
        /// <summary>
        /// Convert a Number of cells to a width in device independent pixel with the cell width.
        /// </summary>
        /// <param name="value">An integer which represents a Number of cells.</param>
        /// <param name="targetType">NA</param>
        /// <param name="parameter">NA</param>
        /// <param name="culture">NA</param>
        /// <returns>A width in device independent pixel.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int colomnCount;
            if (int.TryParse(value.ToString(), out colomnCount))
            {
                return colomnCount * LadderSettings.CellWidth;
            }
            return 0;
        }

        /// <summary>
        /// Convert a width in device independent pixel to a Number of cells with the cell width.
        /// </summary>
        /// <param name="value">An integer which represents a width in device independent pixel</param>
        /// <param name="targetType">NA</param>
        /// <param name="parameter">NA</param>
        /// <param name="culture">NA</param>
        /// <returns>A number of cells.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int colomnCount;
            if (int.TryParse(value.ToString(), out colomnCount))
            {
                return colomnCount / LadderSettings.CellWidth;
            }
            return 0;
        }
    }
}
