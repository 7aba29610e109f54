/*
 * Builds and checks tree nodes for ControlTableMono pages. CreateInternal makes a Diagnosis node
 * with children in fixed positions: Elements at 0, then the Detail, Table and Active buttons at 1
 * to 3. The Active button exists only at functional level FL3_0 or above. CheckNodeInternal
 * accepts a node only if it has exactly that many children and each expected type appears once.
 * RepairNodeInternal adds missing children at their positions and drops Active below FL3_0. The
 * level is read from DisplayPageListPresenter.CurrentFunctionalLevel on every call, so a node
 * built under one level can fail the check after the level changes and then be repaired to match.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class ControlTableMonoTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        protected override void SetPageType()
        {
            // Records which template type this factory handles.
            this.PageType = TemplateType.ControlTableMono;
        }

        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            // The page node itself is typed Diagnosis; its children carry the Diagnosis sub-types.
            var result = new DisplayTreeItemViewModel(page) {Type = ApplicationOwnerType.Diagnosis};

            // Child index order defines the tree layout that RepairNodeInternal reuses when it
            // reinserts missing children.
            var child = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DiagnosisElements, result.Page);
            result.InsertOrAddChildNode(0, child);

            child = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DiagnosisButtonDetail, result.Page);
            result.InsertOrAddChildNode(1, child);

            child = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DiagnosisButtonTable, result.Page);
            result.InsertOrAddChildNode(2, child);

            // At a level below FL3_0, the node ends with three children and no Active button.
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.FL3_0)
            {
                child = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DiagnosisButtonActive, result.Page);
                result.InsertOrAddChildNode(3, child);
            }

            return result;
        }

        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.FL3_0)
            {
                // The count check together with one lookup per type pins the exact layout. For
                // example, [Elements, Detail, Table] at FL3_0 fails here with 3 instead of 4. Two
                // children of the same type make SingleOrDefault throw InvalidOperationException
                // rather than return false.
                if (node.Children.Count != 4)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisElements) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisButtonDetail) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisButtonTable) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisButtonActive) == null)
                {
                    return false;
                }
            }
            else
            {
                // Below FL3_0 a leftover Active child makes the count 4, so the node fails here
                // and repair removes it.
                if (node.Children.Count != 3)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisElements) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisButtonDetail) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisButtonTable) == null)
                {
                    return false;
                }
            }

            return true;
        }

        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            // Each missing child is inserted at the index CreateInternal gives it. Inserting them
            // in order 0 to 3 keeps the earlier positions valid for the later inserts.
            var tmp = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisElements);
            if (tmp == null)
            {
                tmp = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DiagnosisElements, node.Page);
                node.InsertOrAddChildNode(0, tmp);
            }

            tmp = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisButtonDetail);
            if (tmp == null)
            {
                tmp = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DiagnosisButtonDetail, node.Page);
                node.InsertOrAddChildNode(1, tmp);
            }

            tmp = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisButtonTable);
            if (tmp == null)
            {
                tmp = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DiagnosisButtonTable, node.Page);
                node.InsertOrAddChildNode(2, tmp);
            }

            // Active is the only child whose presence depends on the level. It is added when
            // missing at FL3_0 or above, and removed when present below it.
            tmp = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DiagnosisButtonActive);
            if (tmp == null)
            {
                if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.FL3_0)
                {
                    tmp = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DiagnosisButtonActive, node.Page);
                    node.InsertOrAddChildNode(3, tmp);
                }
            }
            else
            {
                if (DisplayPageListPresenter.CurrentFunctionalLevel < FunctionalLevel.FL3_0)
                {
                    // Removal restores the three-child layout that CheckNodeInternal expects below
                    // FL3_0.
                    node.Children.Remove(tmp);
                }
            }
        }
    }
}
