namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.LabelProvider
{
    using System;
    using System.Globalization;
    using Abt.Controls.SciChart.Visuals.Axes;

    /// <summary>
    /// RealChartLabelProvider
    /// </summary>
    public class RealChartLabelProvider : LabelProviderBase
    {
        #region LabelProvider Members

        /// <summary>
        /// Formats the label.
        /// </summary>
        /// <param name="dataValue">The data value.</param>
        /// <returns>The formatted label.</returns>
        public override string FormatLabel(IComparable dataValue)
        {
            // Real value
            var value = (double)Convert.ChangeType(dataValue, typeof(double), CultureInfo.CurrentCulture);
            return value.ToString(CultureInfo.CurrentCulture);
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

        #endregion
    }
}
