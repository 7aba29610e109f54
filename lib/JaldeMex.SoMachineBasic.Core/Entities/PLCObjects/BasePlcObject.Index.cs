using System.Globalization;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// The index of an object in its kind, read from its address.
    /// </summary>
    public abstract partial class BasePlcObject
    {
        private static readonly Regex LastNumber = new Regex(@"(\d+)$");

        private int? _index;

        /// <summary>
        /// Gets or sets the index of the object in its kind: the one given, else the last number of its address
        /// (%TM4: 4, %I0.3: 3), -1 without one.
        /// </summary>
        public int Index
        {
            get
            {
                if (this._index.HasValue)
                {
                    return this._index.Value;
                }

                var match = LastNumber.Match(this.Address ?? string.Empty);
                return match.Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : -1;
            }

            set
            {
                this.SetValue(ref this._index, value, "Index");
            }
        }
    }
}
