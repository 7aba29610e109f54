using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// An object of the controller whose value the monitoring reads (the object behind a ladder element).
    /// </summary>
    public interface IMonitorableSingleObject : INotifyPropertyChanged
    {
        /// <summary>Gets the address.</summary>
        PlcAddress Address { get; }

        /// <summary>Occurs after each read of the value from the controller.</summary>
        event EventHandler<ValueStatusEventArgs> ValueStatusChanged;

        /// <summary>Gets the value last read, in decimal; empty until read.</summary>
        string GetRuntimeValue();
    }

    /// <summary>
    /// A bit the controller can force to 0 or 1.
    /// </summary>
    public interface IForcableObject : IMonitorableSingleObject
    {
        /// <summary>Gets a value indicating whether the controller can force the object.</summary>
        bool CanForce { get; }

        /// <summary>Gets the force state read from the controller.</summary>
        ForceIoEnum Force { get; }

        /// <summary>Forces (or unforces) the bit in the connected controller; false when refused.</summary>
        bool SetForce(ForceIoEnum force);
    }

    /// <summary>
    /// An object whose value, or a bit of it, can be written to the controller.
    /// </summary>
    public interface IWritableBit : IMonitorableSingleObject
    {
        /// <summary>Gets a value indicating whether the controller's memory keeps the object so it can be written.</summary>
        bool CanWrite { get; }
    }

    /// <summary>
    /// A bit written whole.
    /// </summary>
    public interface IWritableBoolean : IWritableBit
    {
        /// <summary>Writes the bit to the connected controller; false when refused.</summary>
        bool WriteMonitorableValue(bool value);
    }

    /// <summary>
    /// A word whose bits a ladder element writes (%MW3:X2): the whole new value is written.
    /// </summary>
    public interface IWritableBitExtraction<in T> : IWritableBit
    {
        /// <summary>Writes the word to the connected controller; false when refused.</summary>
        bool WriteMonitorableValue(T value);
    }
}
