/*
 * Declares a factory that builds a tree item view model for a display page of one template type,
 * given by PageType. The same factory can check an existing node, repair it, or do both in one
 * call.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal interface IDisplayPageTreeItemViewModelFactory
    {
        TemplateType PageType { get; }

        DisplayTreeItemViewModel Create(DisplayPage page);

        bool CheckNode(DisplayTreeItemViewModel node);
        void RepairNode(DisplayTreeItemViewModel node);
        void CheckNodeAndRepair(DisplayTreeItemViewModel node);
    }
}
