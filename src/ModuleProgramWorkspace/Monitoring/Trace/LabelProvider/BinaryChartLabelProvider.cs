namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.LabelProvider
{
    using System;
    using System.Globalization;
    using Abt.Controls.SciChart.Visuals.Axes;

    /// <summary>
    /// BinaryChartLabelProvider
    /// </summary>
    public class BinaryChartLabelProvider : LabelProviderBase
    {
        /// <summary>
        /// Formats the label.
        /// </summary>
        /// <param name="dataValue">The data value.</param>
        /// <returns>The formatted label.</returns>
        public override string FormatLabel(IComparable dataValue)
        {
            var value = (int)Convert.ChangeType(dataValue, typeof(int), CultureInfo.CurrentCulture);
            if (value % 2 == 0)
            {
                return "0";
            }

            return "1";
        }

        /// <summary>
        /// Formats the cursor label.
        /// </summary>
        /// <param name="dataValue">The data value.</param>
        /// <returns>The formatted cursor label.</returns>
        public override string FormatCursorLabel(IComparable dataValue)
        {
            return this.FormatLabel(dataValue);
        }
    }
}
