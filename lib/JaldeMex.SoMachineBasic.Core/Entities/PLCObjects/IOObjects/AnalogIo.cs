using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// An analog channel: its signal, its scale, its filter and its unit, for an NTC probe the probe's R, T and B values
    /// with their units, and its activation and reactivation values.
    /// </summary>
    public class AnalogIo : BasePlcObject
    {
        private AnalogIoType _type;
        private int _minimum;
        private int _maximum = 1000;
        private int _filter;
        private int _sampling;
        private int _r = 10000;
        private int _t = 25;
        private int _b = 3435;
        private int _fallbackValue;
        private string _filterUnit = "x100 ms";
        private string _rUnit = "ohm";
        private string _tUnit = "\u00B0C";
        private string _bUnit = "K";
        private int _activation;
        private int _reactivation;

        /// <summary>
        /// Gets or sets the signal.
        /// </summary>
        public AnalogIoType Type
        {
            get { return this._type; }
            set { this.SetValue(ref this._type, value, "Type"); }
        }

        /// <summary>
        /// Gets or sets the value read at the low end of the signal.
        /// </summary>
        public int Minimum
        {
            get { return this._minimum; }
            set { this.SetValue(ref this._minimum, value, "Minimum"); }
        }

        /// <summary>
        /// Gets or sets the value read at the high end of the signal.
        /// </summary>
        public int Maximum
        {
            get { return this._maximum; }
            set { this.SetValue(ref this._maximum, value, "Maximum"); }
        }

        /// <summary>
        /// Gets or sets the filter, in steps of 100 ms.
        /// </summary>
        public int Filter
        {
            get { return this._filter; }
            set { this.SetValue(ref this._filter, value, "Filter"); }
        }

        /// <summary>
        /// Gets or sets the sampling time in ms.
        /// </summary>
        public int Sampling
        {
            get { return this._sampling; }
            set { this.SetValue(ref this._sampling, value, "Sampling"); }
        }

        /// <summary>
        /// Gets or sets the NTC probe's resistance in ohm at the temperature T.
        /// </summary>
        public int R
        {
            get { return this._r; }
            set { this.SetValue(ref this._r, value, "R"); }
        }

        /// <summary>
        /// Gets or sets the temperature in degrees C of the NTC probe's resistance R.
        /// </summary>
        public int T
        {
            get { return this._t; }
            set { this.SetValue(ref this._t, value, "T"); }
        }

        /// <summary>
        /// Gets or sets the NTC probe's B constant in K.
        /// </summary>
        public int B
        {
            get { return this._b; }
            set { this.SetValue(ref this._b, value, "B"); }
        }

        /// <summary>
        /// Gets or sets the value on fallback of an output.
        /// </summary>
        public int FallbackValue
        {
            get { return this._fallbackValue; }
            set { this.SetValue(ref this._fallbackValue, value, "FallbackValue"); }
        }

        /// <summary>
        /// Gets or sets the unit of the filter.
        /// </summary>
        public string FilterUnit
        {
            get { return this._filterUnit; }
            set { this.SetValue(ref this._filterUnit, value, "FilterUnit"); }
        }

        /// <summary>
        /// Gets or sets the unit of the NTC probe's R.
        /// </summary>
        public string RUnit
        {
            get { return this._rUnit; }
            set { this.SetValue(ref this._rUnit, value, "RUnit"); }
        }

        /// <summary>
        /// Gets or sets the unit of the NTC probe's T.
        /// </summary>
        public string TUnit
        {
            get { return this._tUnit; }
            set { this.SetValue(ref this._tUnit, value, "TUnit"); }
        }

        /// <summary>
        /// Gets or sets the unit of the NTC probe's B.
        /// </summary>
        public string BUnit
        {
            get { return this._bUnit; }
            set { this.SetValue(ref this._bUnit, value, "BUnit"); }
        }

        /// <summary>
        /// Gets or sets the activation value.
        /// </summary>
        public int Activation
        {
            get { return this._activation; }
            set { this.SetValue(ref this._activation, value, "Activation"); }
        }

        /// <summary>
        /// Gets or sets the reactivation value.
        /// </summary>
        public int Reactivation
        {
            get { return this._reactivation; }
            set { this.SetValue(ref this._reactivation, value, "Reactivation"); }
        }
    }
}
