using System;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// An object of the controller as the monitoring sees it: its address, symbol and comment, and
    /// its value last read from the controller (null until read).
    /// </summary>
    public class MonitoredObject : EntityBase, IForcableObject, IWritableBit
    {
        private string _symbol = string.Empty;
        private string _comment = string.Empty;
        private int? _value;
        private ForceIoEnum _force;

        public MonitoredObject(PlcAddress address)
        {
            this.Address = address;
        }

        /// <inheritdoc />
        public event EventHandler<ValueStatusEventArgs> ValueStatusChanged;

        /// <summary>Gets the object of an address: a bit written whole, or a word whose bits can be written.</summary>
        public static MonitoredObject Create(PlcAddress address)
        {
            return address.IsBit ? new MonitoredBit(address) : new MonitoredWord(address);
        }

        /// <summary>Gets the address.</summary>
        public PlcAddress Address { get; private set; }

        /// <summary>Gets or sets the symbol.</summary>
        public string Symbol
        {
            get { return this._symbol; }
            set { this.SetValue(ref this._symbol, value, "Symbol"); }
        }

        /// <summary>Gets or sets the comment.</summary>
        public string Comment
        {
            get { return this._comment; }
            set { this.SetValue(ref this._comment, value, "Comment"); }
        }

        /// <summary>Gets or sets the value read from the controller (0 or 1 for a bit, the 16 bits of a word).</summary>
        public int? Value
        {
            get { return this._value; }
            set { this.SetValue(ref this._value, value, "Value"); }
        }

        /// <inheritdoc />
        public bool CanWrite
        {
            get { return this.Address.IsMemory; }
        }

        /// <inheritdoc />
        public bool CanForce
        {
            get { return this.Address.Kind == "M" || this.Address.Kind == "I" || this.Address.Kind == "Q"; }
        }

        /// <inheritdoc />
        public ForceIoEnum Force
        {
            get { return this._force; }
            set { this.SetValue(ref this._force, value, "Force"); }
        }

        /// <inheritdoc />
        public string GetRuntimeValue()
        {
            return this._value.HasValue ? this._value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <inheritdoc />
        public bool SetForce(ForceIoEnum force)
        {
            return CanReachController() && this.CanForce && WatchListHelper.Instance.Force(ConnectionPollingService.Instance.Device, this.Address.ToString(), force);
        }

        /// <summary>
        /// Tells the subscribers the value read and whether the controller holds the object.
        /// </summary>
        public void RaiseValueStatusChanged(bool isValid)
        {
            var handler = this.ValueStatusChanged;
            if (handler != null)
            {
                handler(this, new ValueStatusEventArgs(this.GetRuntimeValue(), isValid));
            }
        }

        /// <summary>Writes a value to the connected controller, only while it holds the project's application.</summary>
        protected bool WriteValue(int value)
        {
            return CanReachController() && this.CanWrite && WatchListHelper.Instance.Write(ConnectionPollingService.Instance.Device, this.Address.ToString(), value);
        }

        private static bool CanReachController()
        {
            return SoMachineBasicContext.Instance.ApplicationContext.ConnectedAndSync && ConnectionPollingService.Instance.Device != null;
        }
    }

    /// <summary>A bit of the controller (%M, %S, %I, %Q).</summary>
    public class MonitoredBit : MonitoredObject, IWritableBoolean
    {
        public MonitoredBit(PlcAddress address)
            : base(address)
        {
        }

        /// <inheritdoc />
        public bool WriteMonitorableValue(bool value)
        {
            return this.WriteValue(value ? 1 : 0);
        }
    }

    /// <summary>A word of the controller (%MW, %SW, %KW, %IW, %QW).</summary>
    public class MonitoredWord : MonitoredObject, IWritableBitExtraction<short>
    {
        public MonitoredWord(PlcAddress address)
            : base(address)
        {
        }

        /// <inheritdoc />
        public bool WriteMonitorableValue(short value)
        {
            return this.WriteValue(value);
        }
    }
}
