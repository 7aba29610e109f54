/*
 * Builds and maintains the tree node for a popup-menu display page, whose children sit in fixed
 * slots: a text element at 0, a down button at 1, an enter button at 2 and a cancel button at 3.
 * The down button belongs in the tree only when DisplayPageListPresenter.CurrentFunctionalLevel is
 * FLExpert or higher. Each of the three methods reads that level afresh, so creation, checking and
 * repair all follow the level at the moment of the call. CheckNodeInternal reports whether a node
 * has exactly the children that level calls for. RepairNodeInternal adds any that are missing and
 * drops the down button below expert level.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class MenuTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        protected override void SetPageType()
        {
            PageType = TemplateType.PopupMenu;
        }

        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            // The root holds the page, and every child is built against root.Page, so all of them
            // refer to the same page as their parent.
            var root = new DisplayTreeItemViewModel(page) { Type = ApplicationOwnerType.DisplayMenu };

            var popupItem = new DisplayTreeItemViewModel(
                LocalizationResources.DisplayTreeElements,
                ApplicationOwnerType.MenuDisplayText,
                root.Page);
            root.InsertOrAddChildNode(0, popupItem);

            // Below FLExpert the down button is skipped, but the enter and cancel buttons are
            // still inserted with indices 2 and 3.
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevelEnum.FLExpert)
            {
                popupItem = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MenuDisplayDownButton, root.Page);
                root.InsertOrAddChildNode(1, popupItem);
            }

            popupItem = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MenuDisplayEnterButton, root.Page);
            root.InsertOrAddChildNode(2, popupItem);
            popupItem = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MenuDisplayCancelButton, root.Page);
            root.InsertOrAddChildNode(3, popupItem);
            return root;
        }

        /// <summary>
        /// In the expert branch the count is pinned at four and each of four distinct types is
        /// required, so a node passes only with exactly one child of each type. In the other
        /// branch, a node that still holds a down button has four children and fails the count of
        /// three. SingleOrDefault throws InvalidOperationException when two children share a type,
        /// so duplicates raise an exception instead of returning false.
        /// </summary>
        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevelEnum.FLExpert)
            {
                if (node.Children.Count != 4)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MenuDisplayText) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MenuDisplayDownButton) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MenuDisplayEnterButton) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MenuDisplayCancelButton) == null)
                {
                    return false;
                }
            }
            else
            {
                if (node.Children.Count != 3)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MenuDisplayText) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MenuDisplayEnterButton) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MenuDisplayCancelButton) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each type is looked up on its own and only missing children are added, each at the slot
        /// it has at creation. Children of any other type are neither removed nor moved, so they
        /// stay and still count in CheckNodeInternal.
        /// </summary>
        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            var item = node.Children.SingleOrDefault(itemTreeView => itemTreeView.Type == ApplicationOwnerType.MenuDisplayText);
            if (item == null)
            {
                item = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.MenuDisplayText, node.Page);
                node.InsertOrAddChildNode(0, item);
            }

            item = node.Children.SingleOrDefault(itemTreeView => itemTreeView.Type == ApplicationOwnerType.MenuDisplayDownButton);
            if (item == null)
            {
                if (DisplayPageListPresenter.CurrentFunctionalLevel >= FunctionalLevelEnum.FLExpert)
                {
                    item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MenuDisplayDownButton, node.Page);
                    node.InsertOrAddChildNode(1, item);
                }
            }
            else if (DisplayPageListPresenter.CurrentFunctionalLevel < FunctionalLevelEnum.FLExpert)
            {
                // A down button found while the level is below FLExpert is removed, which brings
                // such a node back to the three children that CheckNodeInternal expects at that
                // level.
                node.Children.Remove(item);
            }

            item = node.Children.SingleOrDefault(itemTreeView => itemTreeView.Type == ApplicationOwnerType.MenuDisplayEnterButton);
            if (item == null)
            {
                item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MenuDisplayEnterButton, node.Page);
                node.InsertOrAddChildNode(2, item);
            }

            item = node.Children.SingleOrDefault(itemTreeView => itemTreeView.Type == ApplicationOwnerType.MenuDisplayCancelButton);
            if (item == null)
            {
                item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MenuDisplayCancelButton, node.Page);
                node.InsertOrAddChildNode(3, item);
            }
        }
    }
}
