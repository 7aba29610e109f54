/*
 * Internal Prism event whose payload carries two flags, IsRungsCollection and
 * RemoveCollectionChanged, plus an IlLadderController. All three are freely settable by the
 * publisher.
 */
using System;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    class ProgramTreeShiftSelectionEvent: CompositePresentationEvent<ProgramTreeShiftSelectionEventArgs>
    {
    }

    class ProgramTreeShiftSelectionEventArgs : EventArgs
    {
        public bool IsRungsCollection { get; set; }
        public bool RemoveCollectionChanged { get; set; }
        public IlLadderController IlLadderController { get; set; }
    }
}
