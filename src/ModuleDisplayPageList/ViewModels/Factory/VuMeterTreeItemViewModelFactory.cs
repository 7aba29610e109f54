/*
 * Builds, checks and repairs the tree entry for VURoundable pages, which carry up to four
 * sections: an IO_Folder node, a DataPoints_Folder_SectionNode button present only from
 * FunctionalLevel.Level4 on, and Output_Folder_SectionNode and Input_Folder_SectionNode buttons
 * present at every level. All three overrides read DisplayPageListPresenter.CurrentFunctionalLevel
 * when called. The expected shape therefore follows the level current at check time: four children
 * at Level4 or above, three below it. RepairNodeInternal adds whatever CheckNodeInternal requires
 * and drops the DataPoints section when the level is below Level4.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class VuMeterTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        protected override void SetPageType()
        {
            // The manager files this factory under VURoundable through this PageType.
            this.PageType = TemplateType.VURoundable;
        }

        /// <summary>
        /// Children are passed indexes 0 to 3 in order, giving IO, DataPoints, Output and Input at
        /// Level4 or above. Below Level4 DataPoints is skipped, so Output and Input are still
        /// passed 2 and 3 while the node holds only one and then two children.
        /// </summary>
        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            var vuMeterNode = new DisplayTreeItemViewModel(page)
                                  {
                                      Type = ApplicationOwnerType.DisplayPage_SectionNode
                                  };

            var otherTreeNode = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.IO_Folder, vuMeterNode.Page);
            vuMeterNode.InsertOrAddChildNode(0, otherTreeNode);
            // DataPoints is the only section of this template that depends on the level.
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.Level4)
            {
                otherTreeNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DataPoints_Folder_SectionNode, vuMeterNode.Page);
                vuMeterNode.InsertOrAddChildNode(1, otherTreeNode);
            }
    
             otherTreeNode = otherTreeNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Output_Folder_SectionNode, vuMeterNode.Page);
             vuMeterNode.InsertOrAddChildNode(2, otherTreeNode);
             otherTreeNode = otherTreeNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Input_Folder_SectionNode, vuMeterNode.Page);
            vuMeterNode.InsertOrAddChildNode(3, otherTreeNode);
            return vuMeterNode;
        }

        /// <summary>
        /// Returns true only for an exact count, 4 at Level4 or above and 3 below, with every
        /// required type found. For example, below Level4 a node holding IO, DataPoints, Output and
        /// Input has a count of 4 and fails. A duplicated required type makes SingleOrDefault throw
        /// instead of returning false.
        /// </summary>
        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.Level4)
            {
                if (node.Children.Count != 4)
                {
                    return false;
                }
                else if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.IO_Folder) == null)
                {
                    return false;
                }
                else if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DataPoints_Folder_SectionNode) == null)
                {
                    return false;
                }
                else if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Output_Folder_SectionNode) == null)
                {
                    return false;
                }
                else if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Input_Folder_SectionNode) == null)
                {
                    return false;
                }
            }
            else
            {
                // Below Level4 DataPoints is not among the required types, so the three checks
                // cover IO, Output and Input only.
                if (node.Children.Count != 3)
                {
                    return false;
                }
                else if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.IO_Folder) == null)
                {
                    return false;
                }
                else if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Output_Folder_SectionNode) == null)
                {
                    return false;
                }
                else if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Input_Folder_SectionNode) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Steps follow the same order and indexes as CreateInternal. For example, below Level4 a
        /// node holding IO, DataPoints and Output first loses DataPoints, then gets Input at index
        /// 3. It ends as IO, Output and Input, which CheckNodeInternal accepts.
        /// </summary>
        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            var countryNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.IO_Folder);
            if (countryNode == null)
            {
                countryNode = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.IO_Folder, node.Page);
                node.InsertOrAddChildNode(0, countryNode);
            }

            var labelNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DataPoints_Folder_SectionNode);
            if (labelNode == null)
            {
                if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.Level4)
                {
                    labelNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DataPoints_Folder_SectionNode, node.Page);
                    node.InsertOrAddChildNode(1, labelNode);
                }
    
            }
            else
            {
                // The level alone decides whether an existing DataPoints section stays.
                if (DisplayPageListPresenter.CurrentFunctionalLevel < FunctionalLevel.Level4)
                {
                    node.Children.Remove(labelNode);
                }
            }

            // Output is required at every level, so it is added at index 2 with no level test.
            var taxNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Output_Folder_SectionNode);
            if (taxNode == null)
            {
                taxNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Output_Folder_SectionNode, node.Page);
                node.InsertOrAddChildNode(2, taxNode);
            }

            // taxNode is reused for the Input lookup. Like Output, Input is required at every
            // level and is added at index 3 if missing.
            taxNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Input_Folder_SectionNode);
            if (taxNode == null)
            {
                taxNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Input_Folder_SectionNode, node.Page);
                node.InsertOrAddChildNode(3, taxNode);
            }
        }
    }
}
