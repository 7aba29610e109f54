/*
 * Builds, checks and repairs the tree entry for FlowMeterPage templates. In this entry the
 * IO_Folder node and the Input_Folder_SectionNode button are always present, and the
 * Output_Folder_SectionNode button is the section that appears only from FunctionalLevel.Level4
 * on. Each override reads DisplayPageListPresenter.CurrentFunctionalLevel when called, so a node
 * is judged against the level current at check time, not the level it was built at.
 * RepairNodeInternal adds the sections CheckNodeInternal requires and removes Output when the
 * level is below Level4.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class DoubleBarGraphTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        protected override void SetPageType()
        {
            // The manager reads this PageType as the dictionary key, so FlowMeterPage templates
            // resolve to this factory.
            this.PageType = TemplateType.FlowMeterPage;
        }

        /// <summary>
        /// Indexes 0, 1 and 2 are passed in order. At Level4 or above the node ends with IO, Output
        /// and Input; below Level4 it ends with IO and Input. Input is passed index 2 whether or
        /// not Output was added before it.
        /// </summary>
        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            var flowMeterPageNode = new DisplayTreeItemViewModel(page)
                                        {
                                            Type = ApplicationOwnerType.DisplayPage_SectionNode
                                        };

            var otherTreeNode = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.IO_Folder, flowMeterPageNode.Page);
            flowMeterPageNode.InsertOrAddChildNode(0, otherTreeNode);

            // Here Output is the level-gated section, unlike the control-table entry, where Input
            // is gated.
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.Level4)
            {
                otherTreeNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Output_Folder_SectionNode, flowMeterPageNode.Page);
                flowMeterPageNode.InsertOrAddChildNode(1, otherTreeNode);
            }

            otherTreeNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Input_Folder_SectionNode, flowMeterPageNode.Page);
            flowMeterPageNode.InsertOrAddChildNode(2, otherTreeNode);
            return flowMeterPageNode;
        }

        /// <summary>
        /// Expects exactly 3 children at Level4 or above and exactly 2 below it. Below Level4 the
        /// second required type is Input, not Output, so a node holding IO, Output and Input fails
        /// on its count. A duplicated required type makes SingleOrDefault throw rather than return
        /// false.
        /// </summary>
        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.Level4)
            {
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
            else
            {
                if (node.Children.Count != 2)
                {
                    return false;
                }
                else if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.IO_Folder) == null)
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
        /// Steps run IO, then Output, then Input. For example, at Level4 a node holding IO and
        /// Input gets Output at index 1 and ends with three children. Below Level4 a node holding
        /// IO, Output and Input loses Output, leaving IO and Input, which CheckNodeInternal
        /// accepts.
        /// </summary>
        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            var countryNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.IO_Folder);
            if (countryNode == null)
            {
                countryNode = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.IO_Folder, node.Page);
                node.InsertOrAddChildNode(0, countryNode);
            }

            var labelNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Output_Folder_SectionNode);
            if (labelNode == null)
            {
                if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.Level4)
                {
                    labelNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Output_Folder_SectionNode, node.Page);
                    node.InsertOrAddChildNode(1, labelNode);
                }
       
            }
            else
            {
                // The level alone decides whether an existing Output section stays.
                if (DisplayPageListPresenter.CurrentFunctionalLevel < FunctionalLevel.Level4)
                {
                    node.Children.Remove(labelNode);
                }
            }

            // Input is required at every level, so a missing one is added at index 2 without any
            // level test.
            var taxNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Input_Folder_SectionNode);
            if (taxNode == null)
            {

                taxNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Input_Folder_SectionNode, node.Page);
                node.InsertOrAddChildNode(2, taxNode);
            }
        }
    }
}
