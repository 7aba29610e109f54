/*
 * Shows a program-tree node for a rung inside an IL/Ladder POU. Its prefix comes from
 * PouRungNameHelper.RungTextBefore for the rung entity with PouType.IlLadder. The base class keeps
 * Name and status in step with the rung. This class only recomputes the prefix when the rung's
 * Name or RungIndex changes.
 */
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class IlLadderRungTreeItemViewModel : RungTreeItemViewModel
    {
        public IlLadderRungTreeItemViewModel(ITreeNodeViewModel parent, RungController rungController, PouController pouController, bool isEditable)
            : base(parent, rungController, pouController, ProgramTreeItemType.IlLadderRungNode, isEditable)
        {
            // Built after the base constructor has stored the rung controller, which RungEntity
            // reads.
            TextBefore = PouRungNameHelper.RungTextBefore(RungEntity, PouType.IlLadder);
        }

        protected override void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var rungEntity = sender as RungEntity;
            if (rungEntity != null)
            {
                // Calling the base first updates Name before the prefix is recomputed from the
                // same entity.
                base.OnRungPropertyChanged(sender, e);
                if (e.PropertyName == "Name" || e.PropertyName == "RungIndex")
                {
                    TextBefore = PouRungNameHelper.RungTextBefore(RungEntity, PouType.IlLadder);
                }
            }
        }
    }
}
