/*
 * Builds, checks and repairs the tree entry for a control-table page. The entry is a
 * DisplayPage_SectionNode node with these children: an IO_Folder node labelled with the localized
 * DisplayTreeElements text, an Output_Folder_SectionNode button and, from FunctionalLevel.Level4
 * on, an Input_Folder_SectionNode button. All three overrides read
 * DisplayPageListPresenter.CurrentFunctionalLevel when they are called, so a node built at one
 * level can fail CheckNodeInternal at another. RepairNodeInternal brings such a node back to the
 * shape CheckNodeInternal accepts for the level current at that moment.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class ControlTableTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        /// <summary>
        /// PageType is the key under which DisplayPageTreeItemFactoryManager files this factory, so
        /// ControlTable pages are routed here.
        /// </summary>
        protected override void SetPageType()
        {
            this.PageType = TemplateType.ControlTable;
        }

        /// <summary>
        /// Children are passed indexes 0, 1 and 2 in that order, so each index equals the child
        /// count at that moment. At Level4 or above the result holds IO, Output and Input, three
        /// children; below Level4 it holds IO and Output, two children.
        /// </summary>
        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            var dataPointNode = new DisplayTreeItemViewModel(page)
                                    {
                                        Type = ApplicationOwnerType.DisplayPage_SectionNode
                                    };

            var otherTreeNode = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.IO_Folder, dataPointNode.Page);
            dataPointNode.InsertOrAddChildNode(0, otherTreeNode);
             otherTreeNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Output_Folder_SectionNode, dataPointNode.Page);
            dataPointNode.InsertOrAddChildNode(1, otherTreeNode);
            // This relies on the ordering of the FunctionalLevel values: any level that compares
            // below Level4 leaves the Input section out.
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.Level4)
            {
                otherTreeNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Input_Folder_SectionNode, dataPointNode.Page);
                dataPointNode.InsertOrAddChildNode(2, otherTreeNode);
            }

            return dataPointNode;
        }

        /// <summary>
        /// Returns true only when the child count matches the current level exactly and each
        /// required type is found. At Level4, children IO, Output and one of another type pass the
        /// count test but fail on the missing Input. Two children of the same required type make
        /// SingleOrDefault throw InvalidOperationException instead of returning false.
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
                // Below Level4 an Input child raises the count to 3, so a node built at a higher
                // level fails here until it is repaired.
                if (node.Children.Count != 2)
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
            }

            return true;
        }

        /// <summary>
        /// Only the three known section types are touched: a missing IO or Output node is inserted
        /// at index 0 or 1, Input is added or removed to match the level, and children of any other
        /// type stay. For example, below Level4 a node holding IO, Output and Input loses Input and
        /// then passes CheckNodeInternal.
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
                labelNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Output_Folder_SectionNode, node.Page);
                node.InsertOrAddChildNode(1, labelNode);
            }

            var taxNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Input_Folder_SectionNode);
            if (taxNode == null)
            {
                if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevel.Level4)
                {
                    taxNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.Input_Folder_SectionNode, node.Page);
                    node.InsertOrAddChildNode(2, taxNode);
                }
            }
            else
            {
                // The level alone decides whether an existing Input section is kept.
                if (DisplayPageListPresenter.CurrentFunctionalLevel < FunctionalLevel.Level4)
                {
                    node.Children.Remove(taxNode);
                }
             
            }
        }
    }
}
