using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// A send/receive SMS block: on its link's modem, it sends the message of the project's SMS table
    /// at its index to the phone numbers of its mask (bit n: phone number n), within its timeout.
    /// </summary>
    public class SendRecvSmsBlock : ComFunctionBlock
    {
        private int _smsIndex;
        private int _maskPhone;

        /// <summary>Gets or sets the index of the message sent.</summary>
        public int SmsIndex
        {
            get { return this._smsIndex; }
            set { this.SetValue(ref this._smsIndex, value, "SmsIndex"); }
        }

        /// <summary>Gets or sets the phone numbers the block sends to and receives from, a bit each.</summary>
        public int MaskPhone
        {
            get { return this._maskPhone; }
            set { this.SetValue(ref this._maskPhone, value, "MaskPhone"); }
        }

        /// <summary>Gets the parameters shown on the block: link and timeout (no id), the message and the phone mask.</summary>
        protected override IEnumerable<string> ParameterNames
        {
            get { return new[] { "Link", "Timeout", "SmsIndex", "MaskPhone" }; }
        }

        /// <summary>
        /// Gets the fault of the block's values on the project's SMS tables: a serial link, a message
        /// of the table and only phone numbers of the table in the mask; or null.
        /// </summary>
        public string GetError(int serialLines, SmsConfiguration sms)
        {
            if (this.Link == ComLinkEnum.EthernetLink)
            {
                return "Link: a serial line";
            }

            return this.GetError(serialLines, false)
                ?? (this.SmsIndex < 0 || this.SmsIndex >= sms.Messages.Count ? "SMS index: 0 - " + (sms.Messages.Count - 1) : null)
                ?? (this.MaskPhone < 0 || this.MaskPhone >= 1 << sms.PhoneNumbers.Count ? "SMS mask phone: a bit per phone number, 0 - " + ((1 << sms.PhoneNumbers.Count) - 1) : null);
        }
    }

    /// <summary>
    /// A line of the SMS tables: a message sent or a command received.
    /// </summary>
    public class SmsText : EntityBase
    {
        private string _text = string.Empty;

        /// <summary>Gets or sets the text.</summary>
        public string Text
        {
            get { return this._text; }
            set { this.SetValue(ref this._text, value, "Text"); }
        }
    }

    /// <summary>
    /// A phone number of the SMS tables.
    /// </summary>
    public class SmsPhoneNumber : EntityBase
    {
        private string _number = string.Empty;

        /// <summary>Gets or sets the number.</summary>
        public string Number
        {
            get { return this._number; }
            set { this.SetValue(ref this._number, value, "Number"); }
        }
    }

    /// <summary>
    /// The SMS tables of the application, which its SMS blocks share: the messages they send, the
    /// commands they receive and the phone numbers (at most 16, a bit each in a block's mask).
    /// </summary>
    public class SmsConfiguration
    {
        /// <summary>The most characters of one SMS and the most phone numbers.</summary>
        public const int MaxTextLength = 160, MaxPhoneNumbers = 16;

        private static readonly Regex PhoneNumber = new Regex(@"^\+?[0-9]{1,15}$");

        /// <summary>Gets the messages.</summary>
        public ObservableCollection<SmsText> Messages { get; } = new ObservableCollection<SmsText>();

        /// <summary>Gets the commands.</summary>
        public ObservableCollection<SmsText> Commands { get; } = new ObservableCollection<SmsText>();

        /// <summary>Gets the phone numbers.</summary>
        public ObservableCollection<SmsPhoneNumber> PhoneNumbers { get; } = new ObservableCollection<SmsPhoneNumber>();

        /// <summary>
        /// Gets the first fault of the tables, or null: texts of 1 to 160 characters, phone numbers of
        /// 1 to 15 digits after an optional +, at most 16 of them.
        /// </summary>
        public string GetError()
        {
            var text = this.Messages.Concat(this.Commands).FirstOrDefault(t => string.IsNullOrEmpty(t.Text) || t.Text.Length > MaxTextLength);
            if (text != null)
            {
                return "Text: 1 - " + MaxTextLength + " characters";
            }

            if (this.PhoneNumbers.Count > MaxPhoneNumbers)
            {
                return "Phone numbers: at most " + MaxPhoneNumbers;
            }

            var number = this.PhoneNumbers.FirstOrDefault(p => !PhoneNumber.IsMatch(p.Number ?? string.Empty));
            return number == null ? null : "Invalid phone number " + number.Number;
        }

        /// <summary>
        /// Makes the tables copies of another's.
        /// </summary>
        public void CopyFrom(SmsConfiguration other)
        {
            Copy(other.Messages, this.Messages);
            Copy(other.Commands, this.Commands);
            Copy(other.PhoneNumbers, this.PhoneNumbers);
        }

        /// <summary>
        /// Tells whether the tables hold the same lines as another's.
        /// </summary>
        public bool HasSameValues(SmsConfiguration other)
        {
            return Same(this.Messages, other.Messages) && Same(this.Commands, other.Commands) && Same(this.PhoneNumbers, other.PhoneNumbers);
        }

        private static void Copy<T>(IList<T> source, IList<T> target) where T : EntityBase, new()
        {
            target.Clear();
            foreach (var line in source)
            {
                var copy = new T();
                copy.CopyValuesFrom(line);
                target.Add(copy);
            }
        }

        private static bool Same<T>(IList<T> a, IList<T> b) where T : EntityBase
        {
            return a.Count == b.Count && a.Zip(b, (x, y) => x.HasSameValues(y)).All(s => s);
        }
    }
}
