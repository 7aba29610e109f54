using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        /// <summary>
        /// A place in the transition folder, tried in turn until no transition rung holds its index.
        /// </summary>
        private class TransitionRungPosition
        {
            /// <summary>
            /// Gets or sets the index tried.
            /// </summary>
            public int Index { get; set; }

            /// <summary>
            /// Tells whether a transition rung leaves the index free.
            /// </summary>
            public bool Matches(TransitionRungTreeItemViewModel rung)
            {
                return rung.RungEntity == null || rung.RungEntity.RungIndex != this.Index;
            }
        }
    }
}
