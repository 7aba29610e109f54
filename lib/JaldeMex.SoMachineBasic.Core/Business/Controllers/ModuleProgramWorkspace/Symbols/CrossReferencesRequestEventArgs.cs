using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// The object whose cross references are asked.
    /// </summary>
    public class CrossReferencesRequestEventArgs : EventArgs
    {
        public CrossReferencesRequestEventArgs(string element)
        {
            this.Element = element;
        }

        /// <summary>Gets the address or symbol.</summary>
        public string Element { get; private set; }
    }
}
