using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// An object of a watch list: its value read from the controller, shown in the chosen format,
    /// and the value typed to write (force) into the controller.
    /// </summary>
    public class WatchListItemViewModel : INotifyPropertyChanged
    {
        private string _format;
        private ValueRepresentationTypeEnum _valueRepresentation;
        private string _modifyValue = string.Empty;

        public WatchListItemViewModel(string expression)
        {
            this.Expression = expression;
            this.BaseObject = WatchListHelper.Instance.GetObject(expression);
            this._format = this.AvailableFormats[0];
            if (this.BaseObject != null)
            {
                this.BaseObject.PropertyChanged += (s, e) => this.OnPropertyChanged("Value");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets or sets a value indicating whether a trace records the object.</summary>
        public bool IsTraced { get; set; }

        /// <summary>Gets the address typed.</summary>
        public string Expression { get; private set; }

        /// <summary>Gets the object, null when the expression is no address.</summary>
        public MonitoredObject BaseObject { get; private set; }

        /// <summary>Gets the path of the value (for the trace).</summary>
        public string ValueName
        {
            get { return "BaseObject.Value"; }
        }

        /// <summary>Gets a value indicating whether the expression is an address.</summary>
        public bool IsValid
        {
            get { return this.BaseObject != null; }
        }

        /// <summary>Gets a value indicating whether the controller keeps the object (%M, %MW, its inputs and outputs) so it is read.</summary>
        public bool CanAddToScanList
        {
            get { return this.IsValid && (this.BaseObject.Address.IsMemory || this.BaseObject.Address.IsIo); }
        }

        /// <summary>Gets the kind of object.</summary>
        public PlcObjectType Type
        {
            get
            {
                if (!this.IsValid)
                {
                    return PlcObjectType.UndeterminedReal;
                }

                var kind = this.BaseObject.Address.Kind;
                return kind == "I" || kind == "Q" ? PlcObjectType.Io : this.BaseObject.Address.IsBit ? PlcObjectType.Variable : PlcObjectType.Real;
            }
        }

        /// <summary>Gets the formats the value can be shown in.</summary>
        public string[] AvailableFormats
        {
            get { return this.IsValid && this.BaseObject.Address.IsBit ? ValueFormat.BitFormats : ValueFormat.WordFormats; }
        }

        /// <summary>Gets or sets the format of the value.</summary>
        public string Format
        {
            get
            {
                return this._format;
            }

            set
            {
                this._format = value;
                this.OnPropertyChanged("Format");
                this.OnPropertyChanged("Value");
            }
        }

        /// <summary>Gets or sets the type the value is read as.</summary>
        public ValueRepresentationTypeEnum ValueRepresentation
        {
            get
            {
                return this._valueRepresentation;
            }

            set
            {
                this._valueRepresentation = value;
                this.OnPropertyChanged("ValueRepresentation");
            }
        }

        /// <summary>Gets the value read, in the format; empty until read.</summary>
        public string Value
        {
            get { return this.IsValid && this.BaseObject.Value.HasValue ? ValueFormat.Format(this.BaseObject.Value.Value, this._format) : string.Empty; }
        }

        /// <summary>
        /// Gets or sets the value to write: a value of the format is written to the controller at once.
        /// </summary>
        public string ModifyValue
        {
            get
            {
                return this._modifyValue;
            }

            set
            {
                this._modifyValue = value ?? string.Empty;
                this.OnPropertyChanged("ModifyValue");
                var parsed = ValueFormat.Parse(this._modifyValue, this._format);
                if (parsed.HasValue && this.CanAddToScanList)
                {
                    WatchListHelper.Instance.Write(ConnectionPollingService.Instance.Device, this.Expression, parsed.Value);
                }
            }
        }

        private void OnPropertyChanged(string name)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
