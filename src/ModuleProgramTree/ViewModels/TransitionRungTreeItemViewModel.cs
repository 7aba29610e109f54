/*
 * Shows a rung in the program tree whose leading label is built by PouRungNameHelper for the State
 * POU type. The label is recomputed whenever the rung reports a change to its Name or RungIndex.
 */
using System.ComponentModel;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class TransitionRungTreeItemViewModel : RungTreeItemViewModel
    {
        /// <summary>
        /// The item is registered with the base as an ordinary Rung tree item; only the leading
        /// text differs.
        /// </summary>
        public TransitionRungTreeItemViewModel(ITreeNodeViewModel parent, RungController rungController, PouController pouController, bool isEditable)
            : base(parent, rungController, pouController, ProgramTreeItemType.Rung, isEditable)
        {
            TextBefore = PouRungNameHelper.RungTextBefore(RungEntity, PouType.State);
        }

        /// <summary>
        /// Notifications from senders that are not RungEntity instances are ignored, so neither the
        /// base handler nor the label refresh runs for them.
        /// </summary>
        protected override void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var rungEntity = sender as RungEntity;

            if (rungEntity == null)
            {
                return;
            }

            // Base handling runs first, then the label is rebuilt from the RungEntity property
            // rather than from the sender.
            base.OnRungPropertyChanged(sender, e);
            if (e.PropertyName == "Name" || e.PropertyName == "RungIndex")
            {   
                TextBefore = PouRungNameHelper.RungTextBefore(RungEntity, PouType.State);
            }
        }
    }
}
