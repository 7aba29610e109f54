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

        /// <summary>Gets the index of the object: the last number of its address (%TM4: 4, %I0.3: 3), -1 without one.</summary>
        public int Index
        {
            get
            {
                var match = LastNumber.Match(this.Address ?? string.Empty);
                return match.Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : -1;
            }
        }
    }
}
