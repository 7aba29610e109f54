using System;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of the constant words grid, with the constant's value, shown and entered in decimal,
    /// binary (16 digits), hexadecimal (4 digits) and ASCII (2 characters, the high byte first), and the
    /// float it starts with the next word (%KFi takes %KWi, its low half, and %KWi+1). Shown as double words, the
    /// decimal and hexadecimal values are those of the double word it starts so (%KDi).
    /// An entry that its base does not take leaves the value and is the row's fault.
    /// </summary>
    public class WordObjectViewModel : DataConfigurationViewModelBase
    {
        private string _entryError;
        private WordObjectViewModel _next;
        private MemoryTypeEnum _memoryType = MemoryTypeEnum.Word;

        /// <summary>
        /// Initializes a new row on a constant word of the project.
        /// </summary>
        public WordObjectViewModel(WordObject source)
            : base(source)
        {
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public short Value
        {
            get { return ((WordObject)this.BaseObject).Value; }
            set { ((WordObject)this.BaseObject).Value = value; }
        }

        /// <summary>
        /// Gets or sets how the row shows its value: as a word, the double word or the float it starts.
        /// </summary>
        public MemoryTypeEnum MemoryType
        {
            get
            {
                return this._memoryType;
            }

            set
            {
                this._memoryType = value;
                this.SetEntry(null, this._entryError);
            }
        }

        /// <summary>
        /// Gets the address the row shows: the word's (%KWi), or that of the double word or float it starts (%KDi, %KFi).
        /// </summary>
        public string Address
        {
            get { return this._memoryType == MemoryTypeEnum.Word ? this.BaseObject.Address : (this.IsDouble ? "%KD" : "%KF") + this.BaseObject.Index; }
        }

        /// <summary>
        /// Gets or sets the value in decimal: the word's, or the double word's when shown as double words.
        /// </summary>
        public int DecimalValue
        {
            get { return this.IsDouble ? this.DoubleWord ?? this.Value : this.Value; }
            set
            {
                if (this.IsDouble)
                {
                    this.SetWords(value, "Double word");
                }
                else if (value < short.MinValue || value > short.MaxValue)
                {
                    this.SetEntry(null, "Decimal: -32768 to 32767");
                }
                else
                {
                    this.SetEntry((short)value, null);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value in binary.
        /// </summary>
        public string BinaryValue
        {
            get { return ValueTobaseNumberHelper.ConvertFromInt16(this.Value.ToString(CultureInfo.InvariantCulture), 2); }
            set { this.Parse(value, 2, 16, "Binary"); }
        }

        /// <summary>
        /// Gets or sets the value in hexadecimal.
        /// </summary>
        public string HexaValue
        {
            get { return this.IsDouble ? ValueTobaseNumberHelper.ConvertFromInt32(this.DecimalValue.ToString(CultureInfo.InvariantCulture), 16) : ValueTobaseNumberHelper.ConvertFromInt16(this.Value.ToString(CultureInfo.InvariantCulture), 16); }
            set { this.Parse(value, 16, this.IsDouble ? 8 : 4, "Hexadecimal"); }
        }

        /// <summary>
        /// Gets or sets the value as two ASCII characters.
        /// </summary>
        public string AsciiValue
        {
            get { return new string(new[] { (char)((this.Value >> 8) & 0xFF), (char)(this.Value & 0xFF) }); }
            set
            {
                var text = value ?? string.Empty;
                if (text.Length > 2 || text.Any(c => c > 127))
                {
                    this.SetEntry(null, "ASCII: 2 characters");
                    return;
                }

                text = text.PadLeft(2, '\0');
                this.SetEntry(unchecked((short)((text[0] << 8) | text[1])), null);
            }
        }

        /// <summary>
        /// Gets or sets the row of the next word, the high half of the float this word starts (none for the last word).
        /// </summary>
        public WordObjectViewModel Next
        {
            get
            {
                return this._next;
            }

            set
            {
                this._next = value;
                value.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "Value")
                    {
                        this.RaisePropertyChanged("DecimalValue");
                        this.RaisePropertyChanged("HexaValue");
                        this.RaisePropertyChanged("FloatValue");
                    }
                };
            }
        }

        /// <summary>
        /// Gets or sets the float this word starts with the next one; null for the last word, which takes none.
        /// </summary>
        public float? FloatValue
        {
            get { return this._next == null ? (float?)null : BitConverter.Int32BitsToSingle(this.DoubleWord.Value); }
            set { this.SetWords(value.HasValue ? BitConverter.SingleToInt32Bits(value.Value) : (int?)null, "Float"); }
        }

        private bool IsDouble
        {
            get { return this._memoryType == MemoryTypeEnum.Double; }
        }

        // The double word this word starts, its low half, with the next one; none for the last word.
        private int? DoubleWord
        {
            get { return this._next == null ? (int?)null : (ushort)this.Value | (this._next.Value << 16); }
        }

        /// <summary>
        /// Gets the fault of the last entry, or null.
        /// </summary>
        public override string Error
        {
            get { return this._entryError; }
        }

        private void Parse(string text, int baseNumber, int digits, string name)
        {
            text = (text ?? string.Empty).Trim();
            var valid = text.Length > 0 && text.Length <= digits
                && text.All(c => Uri.IsHexDigit(c) && Convert.ToInt32(c.ToString(), 16) < baseNumber);
            if (valid && digits == 8)
            {
                this.SetWords(unchecked((int)Convert.ToUInt32(text, baseNumber)), "Double word");
            }
            else if (valid)
            {
                this.SetEntry(unchecked((short)Convert.ToUInt16(text, baseNumber)), null);
            }
            else
            {
                this.SetEntry(null, name + ": " + digits + " digits");
            }
        }

        // Writes a double word to this word (its low half) and the next one; the last word takes none.
        private void SetWords(int? bits, string name)
        {
            if (this._next == null || !bits.HasValue)
            {
                this.SetEntry(null, name + ": 2 words");
                return;
            }

            this._next.SetEntry(unchecked((short)(bits.Value >> 16)), null);
            this.SetEntry(unchecked((short)bits.Value), null);
        }

        private void SetEntry(short? value, string error)
        {
            this._entryError = error;
            if (value.HasValue)
            {
                this.Value = value.Value;
            }

            foreach (var name in new[] { "Address", "Value", "DecimalValue", "BinaryValue", "HexaValue", "AsciiValue", "FloatValue", "Error" })
            {
                this.RaisePropertyChanged(name);
            }
        }
    }
}
