using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// Tells the value of a monitored object read from the controller and whether the controller holds it.
    /// </summary>
    public class ValueStatusEventArgs : EventArgs
    {
        public ValueStatusEventArgs(string value, bool isValid)
        {
            this.Value = value;
            this.IsValid = isValid;
        }

        /// <summary>Gets the value read, as text (empty when never read).</summary>
        public string Value { get; private set; }

        /// <summary>Gets a value indicating whether the controller answered for the object.</summary>
        public bool IsValid { get; private set; }
    }
}
