using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The fallback values of the network objects.
    /// </summary>
    public partial class SoftwareConfiguration
    {
        /// <summary>Gets the fallback values of the network objects by address (%QWE2: 5); an object not listed falls back to 0.</summary>
        public Dictionary<string, int> NetworkFallbackValues { get; } = new Dictionary<string, int>();
    }
}
