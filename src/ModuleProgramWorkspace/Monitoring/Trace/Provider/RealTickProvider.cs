namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.Provider
{
    using Abt.Controls.SciChart;
    using Abt.Controls.SciChart.Visuals.Axes;

    /// <summary>
    /// RealTickProvider
    /// </summary>
    public class RealTickProvider : TickProvider<double>
    {
        private readonly int majorTickCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="RealTickProvider"/> class.
        /// </summary>
        /// <param name="tickCount">The tick count.</param>
        public RealTickProvider(int tickCount)
        {
            this.majorTickCount = tickCount;
        }

        /// <summary>
        /// Gets the major ticks.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns>Array of double.</returns>
        public override double[] GetMajorTicks(IAxisParams axis)
        {
            double[] ticks = new double[this.majorTickCount + 1];
            DoubleRange range = (DoubleRange)axis.VisibleRange;
            double increment = range.Diff / this.majorTickCount;
            double tickValue = range.Min;
            for (int i = 0; i < this.majorTickCount + 1; i++)
            {
                ticks[i] = tickValue + (increment * i);
            }

            return ticks;
        }

        /// <summary>
        /// Gets the minor ticks.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns>The minor ticks.</returns>
        public override double[] GetMinorTicks(IAxisParams axis)
        {
            return new double[] { };
        }
    }
}
