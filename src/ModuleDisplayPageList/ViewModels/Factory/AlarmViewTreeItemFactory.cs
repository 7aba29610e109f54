/*
 * Builds and keeps in shape the tree item for display pages whose template is the alarm view. At
 * functional level 16 or higher, the page node gets three children in this order: a folder, an
 * alarm-history button and an alarm-current button. Below that level, the node has no children.
 * CreateInternal builds this shape, CheckNodeInternal tests for it, and RepairNodeInternal either
 * adds what is missing or clears the children. The base class runs these only after checking that
 * the page's template matches PageType, which the base constructor sets through SetPageType.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
    using System;
    using System.Linq;

    /// <summary>
    /// This is the factory for the DisplayPage objects with TemplateId = TemplateType.AlarmView.
    /// Is in charge to create and repair properly the tree item associated
    /// to this type of DisplayPage.
    /// </summary>
    internal class AlarmViewTreeItemFactory : DisplayPageTreeItemFactoryBase
    {
        /// <summary>
        /// Runs from the base-class constructor, so PageType is set before any Create, CheckNode or
        /// RepairNode call compares it with a page's TemplateId.
        /// </summary>
        protected override void SetPageType()
        {
            this.PageType = TemplateType.AlarmView;
        }

        /// <summary>
        /// It creates the tree item with the correct structure
        /// </summary>
        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            //Create the main Tree item
            DisplayTreeItemViewModel rootTreeItem = new DisplayTreeItemViewModel(page);

            //Change Type to the correct value
            rootTreeItem.Type = ApplicationOwnerType.Page;

            // The level is read from the presenter on every call, so a node built at one level can
            // fail the check at another. The same threshold must appear in CheckNodeInternal and
            // RepairNodeInternal, or repair would never satisfy the check.
            if ((int)DisplayPageListPresenter.CurrentFunctionalLevel >= 16)
            {
                //Alarm root
                DisplayTreeItemViewModel objNode = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.Folder, rootTreeItem.Page);
                // Indexes 0, 1 and 2 set the order: folder, then history button, then current
                // button.
                rootTreeItem.InsertOrAddChildNode(0, objNode);

                // AlarmHistoryButton
                objNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.AlarmHistoryButton, rootTreeItem.Page);
                rootTreeItem.InsertOrAddChildNode(1, objNode);

                // AlarmCurrentButton
                objNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.AlarmCurrentButton, rootTreeItem.Page);
                rootTreeItem.InsertOrAddChildNode(2, objNode);
            }

            return rootTreeItem;
        }

        /// <summary>
        /// It checks the structure of a DisplayTreeItemViewModel with TemplateId = TemplateType.AlarmView
        /// </summary>
        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            if ((int)DisplayPageListPresenter.CurrentFunctionalLevel >= 16)
            {
                // The count test rejects extra children. Each SingleOrDefault below then needs
                // exactly one child of its type; if two children share a type, SingleOrDefault
                // throws InvalidOperationException instead of returning false.
                if (node.Children.Count != 3)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Folder) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.AlarmHistoryButton) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.AlarmCurrentButton) == null)
                {
                    return false;
                }
            }
            else
            {
                // Below level 16, any child at all makes the node invalid.
                if (node.Children.Count != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// It repairs the structure of a DisplayTreeItemViewModel with TemplateId = TemplateType.AlarmView
        /// </summary>
        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            if ((int)DisplayPageListPresenter.CurrentFunctionalLevel >= 16)
            {
                //Alarm folder
                DisplayTreeItemViewModel alarmFolder = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.Folder);

                if (alarmFolder == null)
                {
                    alarmFolder = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.Folder, node.Page);

                    // A missing child is inserted at its fixed index, and existing children shift
                    // along. For example, children [history, current] become [folder, history,
                    // current]. Extra or duplicate children are not removed here.
                    node.InsertOrAddChildNode(0, alarmFolder);
                }

                //AlarmHistoryButton
                alarmFolder = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.AlarmHistoryButton);

                if (alarmFolder == null)
                {
                    alarmFolder = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.AlarmHistoryButton, node.Page);

                    node.InsertOrAddChildNode(1, alarmFolder);
                }

                //AlarmCurrentButton
                alarmFolder = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.AlarmCurrentButton);

                if (alarmFolder == null)
                {
                    alarmFolder = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.AlarmCurrentButton, node.Page);

                    node.InsertOrAddChildNode(2, alarmFolder);
                }
            }
            else
            {
                // Removing every child satisfies the zero-child rule that CheckNodeInternal
                // applies below level 16.
                node.Children.Clear();
            }
        }
    }
}
