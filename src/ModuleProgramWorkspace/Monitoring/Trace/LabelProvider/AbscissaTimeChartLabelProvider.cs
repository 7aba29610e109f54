namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.LabelProvider
{
    using System;
    using System.Globalization;
    using Abt.Controls.SciChart.Visuals.Axes;

    /// <summary>
    /// AbscissaTimeChartLabelProvider
    /// </summary>
    public class AbscissaTimeChartLabelProvider : LabelProviderBase
    {
        /// <summary>
        /// Gets or sets the abscissa offset.
        /// </summary>
        /// <value>The abscissa offset.</value>
        public TimeSpan AbscissaOffset { get; set; }

        /// <summary>
        /// Formats the label.
        /// </summary>
        /// <param name="dataValue">The data value.</param>
        /// <returns>The formatted Label.</returns>
        public override string FormatLabel(IComparable dataValue)
        {
            TimeSpan abscissa = (TimeSpan)Convert.ChangeType(dataValue, typeof(TimeSpan), CultureInfo.CurrentCulture);
            abscissa = abscissa.Add(new TimeSpan(this.AbscissaOffset.Hours, this.AbscissaOffset.Minutes, this.AbscissaOffset.Seconds));
            return new DateTime(abscissa.Ticks).ToString("HH:mm:ss", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Formats the cursor label.
        /// </summary>
        /// <param name="dataValue">The data value.</param>
        /// <returns>The formatted CursorLabel.</returns>
        public override string FormatCursorLabel(IComparable dataValue)
        {
            return this.FormatLabel(dataValue);
        }
    }
}
