using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    /// <summary>
    /// Defines the priority flag for port alignments
    /// </summary>
    [Flags]
    public enum PortPriorityEnum
    {
        None = 0,
        StepAlignment = 1,
        MultiPortAlignment = 2,
        NoLoopPort = 4,
        LoopPort = 8
    }
}
