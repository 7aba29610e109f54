/*
 * Declares two tree item contracts. One exposes a program organization unit together with its
 * PouController and tree item type. The other exposes the same three members plus a rung entity
 * and its rung controller.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public interface IPouTreeItemViewModel
    {
        ProgramOrganizationUnits Pou { get; }
        PouController PouController { get; }
        ProgramTreeItemType ProgramTreeItemType { get; }
    }

    /// <summary>
    /// This interface does not derive from IPouTreeItemViewModel; it declares its own Pou,
    /// PouController and ProgramTreeItemType members.
    /// </summary>
    public interface IRungTreeItemViewModel
    {
        ProgramOrganizationUnits Pou { get; }
        PouController PouController { get; }
        JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder.RungEntity RungEntity { get; }
        Business.Controllers.ModuleProgramWorkspace.RungController RungController { get; }
        ProgramTreeItemType ProgramTreeItemType { get; }
    }
}
