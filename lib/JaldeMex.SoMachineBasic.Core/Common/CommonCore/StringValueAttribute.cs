using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// The string value of an enumeration value (a resource key).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StringValueAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StringValueAttribute"/> class.
        /// </summary>
        public StringValueAttribute(string value)
        {
            this.Value = value;
        }

        /// <summary>Gets the string value.</summary>
        public string Value { get; }
    }
}
