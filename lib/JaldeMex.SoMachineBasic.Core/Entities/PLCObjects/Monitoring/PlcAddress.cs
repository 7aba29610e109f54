using System.Globalization;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// An object address of the program (%M12, %MW3, %I0.2, %Q0.1, %S4, %SW7, %KW1, ...): its kind and its index.
    /// </summary>
    public class PlcAddress
    {
        private static readonly Regex AddressPattern = new Regex(@"^%(MW|M|SW|S|KW|IW|QW|I|Q)(\d+)(?:\.(\d+))?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private PlcAddress()
        {
        }

        /// <summary>Gets the kind of object: M, MW, S, SW, KW, I, Q, IW or QW.</summary>
        public string Kind { get; private set; }

        /// <summary>Gets the index of the object (the module for I/O).</summary>
        public int Index { get; private set; }

        /// <summary>Gets the channel of an I/O object, -1 when none.</summary>
        public int Channel { get; private set; }

        /// <summary>Gets a value indicating whether the object is a bit (its value is 0 or 1).</summary>
        public bool IsBit
        {
            get { return this.Kind == "M" || this.Kind == "S" || this.Kind == "I" || this.Kind == "Q"; }
        }

        /// <summary>Gets a value indicating whether the controller keeps the object in its memory (%M, %MW).</summary>
        public bool IsMemory
        {
            get { return this.Kind == "M" || this.Kind == "MW"; }
        }

        /// <summary>Gets a value indicating whether the object is an input or output (%I, %Q, %IW, %QW).</summary>
        public bool IsIo
        {
            get { return this.Channel >= 0; }
        }

        /// <summary>
        /// Reads an address; null when the text is no address. I/O objects need their channel, the others have none.
        /// </summary>
        public static PlcAddress Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            var match = AddressPattern.Match(text.Trim());
            if (!match.Success)
            {
                return null;
            }

            var kind = match.Groups[1].Value.ToUpperInvariant();
            var isIo = kind == "I" || kind == "Q" || kind == "IW" || kind == "QW";
            if (isIo != match.Groups[3].Success)
            {
                return null;
            }

            return new PlcAddress
            {
                Kind = kind,
                Index = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture),
                Channel = isIo ? int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture) : -1
            };
        }

        /// <summary>
        /// Writes the address in its usual form (upper case).
        /// </summary>
        public override string ToString()
        {
            return this.Channel < 0
                ? string.Format(CultureInfo.InvariantCulture, "%{0}{1}", this.Kind, this.Index)
                : string.Format(CultureInfo.InvariantCulture, "%{0}{1}.{2}", this.Kind, this.Index, this.Channel);
        }
    }
}
