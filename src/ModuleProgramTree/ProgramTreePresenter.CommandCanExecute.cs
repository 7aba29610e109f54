/*
 * Decides whether each program-tree command is currently allowed by checking the type of the
 * selected tree item and the selection counts, then deferring to the base controller's check of
 * the same name. Each method returns false without consulting the base class when the local
 * condition fails, so the base check runs only for a suitable selection. The methods read state
 * held elsewhere in the partial class: _selectedApplicationItem, _subselectedRungs and
 * _selectedPous. Rung-level commands need a selected rung, while adding or pasting rungs into a
 * container needs a program, section or step-content node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    ///<summary>
    /// Program Tree Presenter
    ///</summary>
    public partial class ProgramTreePresenter : ProgramTreeController, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.ITextBoxEditionMode, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService.ICopyService
    {
        #region RelayCommands Can Execute methods

        private bool PastePousCommandCanExecute()
        {
            if (_selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.ProgsDirEditorNode)
            {
                // Pasting POUs is offered only on the programs directory node. When the clipboard
                // holds Grafcet content, the project's management level must also be at least
                // Core; otherwise the level is not checked.
                return ((GrafcetInClipboard() && CurrentProject.ManagementLevel >= JaldeMex.Automation.SoMachineBasic.Entities.Projects.LogicBuilderManagementLevel.Core) || !GrafcetInClipboard()) && base.PastePousCommandCanExecute();
            }

            return false;
        }

        private bool AddNewRungCommandCanExecute()
        {
            // The selection must implement IPouTreeItemViewModel. Any other item, including null,
            // makes the as-cast yield null and disables the command.
            var tvm = _selectedApplicationItem as IPouTreeItemViewModel;
            if (tvm != null)
            {
                if (tvm.ProgramTreeItemType == ProgramTreeItemType.Program|| tvm.ProgramTreeItemType == ProgramTreeItemType.Section || tvm.ProgramTreeItemType == ProgramTreeItemType.StepContent)
                {
                    return base.AddNewRungCommandCanExecute();
                }
            }
            return false;
        }

        private bool DeleteSelectedRungsCommandCanExecute()
        {
            return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.SelectedRung && base.DeleteSelectedRungsCommandCanExecute();
        }

        private bool InsertRungCommandCanExecute()
        {
            var tvm = _selectedApplicationItem as IRungTreeItemViewModel;
            // Inserting needs exactly one sub-selected rung, so a multi-rung selection disables it
            // even when the selected item is a rung.
            return tvm != null  && _subselectedRungs.Count == 1 && tvm.ProgramTreeItemType == ProgramTreeItemType.SelectedRung && base.InsertRungCommandCanExecute();
        }

        private bool CopySelectedRungsCommandCanExecute()
        {
            if(_selectedApplicationItem !=null)
            {
                // Copy also accepts a step transition node, unlike delete, which accepts only a
                // selected rung.
                if (_selectedApplicationItem.Type == ProgramTreeItemType.SelectedRung || _selectedApplicationItem.Type == ProgramTreeItemType.StepTransition)
                {
                    return base.CopySelectedRungsCommandCanExecute();
                }
            }
            return false;
        }

        private bool PasteRungsCommandCanExecute()
        {
            var tvm = _selectedApplicationItem as IPouTreeItemViewModel;
            var isFolder = tvm != null && (tvm.ProgramTreeItemType == ProgramTreeItemType.Program|| tvm.ProgramTreeItemType == ProgramTreeItemType.Section || tvm.ProgramTreeItemType == ProgramTreeItemType.StepContent);
            // Besides a container node, exactly one selected POU is required; zero or several
            // disable pasting.
            return isFolder && _selectedPous.Count == 1 && base.PasteRungsCommandCanExecute();
        }

        private bool PasteRungsAboveSelectedRungCanExecute()
        {
            var tvm = _selectedApplicationItem as IRungTreeItemViewModel;
            return tvm != null && tvm.ProgramTreeItemType == ProgramTreeItemType.SelectedRung && _subselectedRungs.Count == 1 && base.PasteRungsAboveSelectedRungCommandCanExecute();
        }

        #endregion
    }
}
