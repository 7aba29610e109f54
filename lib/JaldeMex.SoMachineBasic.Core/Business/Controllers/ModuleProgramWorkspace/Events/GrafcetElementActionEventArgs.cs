using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events
{
    /// <summary>
    /// The element a Grafcet edit starts or ends with.
    /// </summary>
    public class GrafcetElementActionEventArgs : EventArgs
    {
        public GrafcetElementActionEventArgs(IGrafcetElement grafcetElement)
        {
            this.GrafcetElement = grafcetElement;
        }

        public IGrafcetElement GrafcetElement { get; private set; }
    }
}
