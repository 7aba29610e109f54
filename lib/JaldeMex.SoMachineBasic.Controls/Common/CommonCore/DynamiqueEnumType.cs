using JaldeMex.CustomerSoftware.JalneRia.Internationalization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// A value of an enumeration defined at run time, with its text in each culture.
    /// </summary>
    public class DynamiqueEnumType
    {
        /// <summary>Gets or sets the text of the value per culture.</summary>
        public GlobalObject<string> Text { get; set; }
    }
}
