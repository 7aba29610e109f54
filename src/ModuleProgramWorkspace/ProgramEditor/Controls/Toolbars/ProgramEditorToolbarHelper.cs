/*
 * Extension and static helpers that ladder editor toolbars share through IProgramEditorToolbar.
 * They give the function-block, exclusive-or and other menus their headers and items, open a menu
 * for a ladder action, drive keyboard navigation, and close the menu before adding the chosen
 * element. Choosing an item checks it; its Checked handler writes the item's kind to the
 * controller's SelectedTool and unchecks it. CloseMenu then returns focus to the PouView, and
 * AddSelectedTool adds that tool to the selected rung. The workspace presenter, fetched from the
 * service locator, records in LadderToolbarMenuOpened whether a menu is open.
 */
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    public static class ProgramEditorToolbarHelper
    {
        /// <summary>
        /// The kinds the function blocks menu places, in its items' order (every function block but the
        /// user-defined ones, which no object list holds).
        /// </summary>
        private static readonly ProgramElementTypes[] FunctionBlockKinds = Enum.GetValues(typeof(ProgramElementTypes)).Cast<ProgramElementTypes>()
            .Where(k => k >= ProgramElementTypes.Timer && k <= ProgramElementTypes.SendRecvSMS && k != ProgramElementTypes.Lfb && k != ProgramElementTypes.UserDefinedFunctionBlock)
            .Distinct().ToArray();

        /// <summary>
        /// The kinds the other menu places (the coils menu of the shortcuts): the outputs.
        /// </summary>
        private static readonly ProgramElementTypes[] OtherKinds =
        {
            ProgramElementTypes.Coil, ProgramElementTypes.NegatedCoil, ProgramElementTypes.SetCoil, ProgramElementTypes.ResetCoil,
            ProgramElementTypes.SetStepCoil, ProgramElementTypes.ResetStepCoil, ProgramElementTypes.Jump, ProgramElementTypes.CallSubroutine
        };

        /// <summary>
        /// Gives the toolbar's menus their headers and items: an item chosen (clicked, or Enter) selects its
        /// element's kind and places it on the selected cell, as the shortcut keys do. The exclusive-or items
        /// stay disabled: the ladder has no such element.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        public static void InitializeMenus(this IProgramEditorToolbar toolbar)
        {
            toolbar.XorMenuHeader.Header = LocalizationResources.tooltipXor;
            var xorTexts = new[] { LocalizationResources.tooltipXor, LocalizationResources.tooltipXorn, LocalizationResources.tooltipXorr, LocalizationResources.tooltipXorf };
            var xorItems = toolbar.XorMenuHeader.Items.Cast<MenuItem>().ToList();
            // Any item beyond the four texts gets a null header, and every exclusive-or item is
            // disabled whatever the count.
            for (var i = 0; i < xorItems.Count; i++)
            {
                xorItems[i].Header = i < xorTexts.Length ? xorTexts[i] : null;
                xorItems[i].IsEnabled = false;
            }

            toolbar.FunctionBlocksMenuHeader.Header = LocalizationResources.tooltipFunctionBlocks;
            // The menus must be filled before use, because the items' Checked and Click handlers
            // are attached here.
            FillMenu(toolbar, toolbar.FunctionBlocksMenuHeader, FunctionBlockKinds);
            toolbar.OtherMenuHeader.Header = LocalizationResources.tooltipOther;
            FillMenu(toolbar, toolbar.OtherMenuHeader, OtherKinds);
        }

        private static void FillMenu(IProgramEditorToolbar toolbar, MenuItem menu, ProgramElementTypes[] kinds)
        {
            // Adds items until the menu holds one item per kind, reusing XAML items first. Only
            // items created here get the KeyUp handler attached in code.
            while (menu.Items.Count < kinds.Length)
            {
                var added = new MenuItem();
                added.KeyUp += (s, e) => e.Handled = HandleKeyUp(toolbar, e.Key, (MenuItem)s);
                menu.Items.Add(added);
            }

            var items = menu.Items.Cast<MenuItem>().ToList();
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                // Surplus items are hidden and disabled, so the Up/Down navigation in HandleKeyUp
                // skips them.
                if (i >= kinds.Length)
                {
                    item.Visibility = Visibility.Collapsed;
                    item.IsEnabled = false;
                    continue;
                }

                var kind = kinds[i];
                // The header is the enum name itself, for example "Timer", not a localized text.
                item.Header = kind.ToString();
                // Checked acts as a one-shot signal: the handler unchecks the item at once and
                // stores the kind, so checking the same item again fires Checked anew. Because
                // kind is declared inside the loop, each lambda captures its own kind.
                item.Checked += (s, e) =>
                {
                    item.IsChecked = false;
                    if (toolbar.IlLadderController != null)
                    {
                        toolbar.IlLadderController.SelectedTool = kind;
                    }
                };
                // Checking the item first sets SelectedTool through the Checked handler above, so
                // AddSelectedTool reads the kind just chosen.
                item.Click += (s, e) =>
                {
                    item.IsChecked = true;
                    CloseMenu(toolbar);
                    AddSelectedTool(toolbar);
                    e.Handled = true;
                };
            }
        }

        /// <summary>
        /// Gets the current program workspace presenter.
        /// </summary>
        /// <returns>Returns the current program workspace presenter.</returns>
        public static ProgramWorkspacePresenter GetProgramWorkspacePresenter()
        {
            // The registered controller is cast to the concrete presenter; an instance of any
            // other type makes the cast throw InvalidCastException.
            IProgramWorkspaceController programWorkspaceController =
                ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();

            return (ProgramWorkspacePresenter)programWorkspaceController;
        }
        /// <summary>
        /// Gets the selected menu's item.
        /// </summary>
        /// <param name="menuItem">The menu item.</param>
        /// <returns>Returns the selected menu's item.</returns>
        public static MenuItem GetSelectedItem(MenuItem menuItem)
        {
            // Walks down through open submenus and returns the selected item at the deepest open
            // level. A selected leaf yields itself, a selected open item with children yields its
            // own selected child, and null comes back when nothing is selected at a level.
            foreach (MenuItem item in menuItem.Items)
            {
                if (Selector.GetIsSelected(item))
                {
                    return item.IsSubmenuOpen && item.Items.Count > 0 ? GetSelectedItem(item) : item;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the selected item parent.
        /// </summary>
        /// <param name="menuItem">The menu item.</param>
        /// <returns>Returns the selected item parent.</returns>
        public static MenuItem GetSelectedParentItem(MenuItem menuItem)
        {
            // Returns the deepest menu whose selected child is not an open submenu, which is where
            // keyboard selection currently moves. When no selected child is open, it returns
            // menuItem itself, so the result is never null.
            foreach (MenuItem item in menuItem.Items)
            {
                if (Selector.GetIsSelected(item) && item.IsSubmenuOpen && item.Items.Count > 0)
                {
                    return GetSelectedParentItem(item);
                }
            }
            return menuItem;
        }

        /// <summary>
        /// Gets the opened menu's first menu item
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <returns>Returns the opened menu's first menu item</returns>
        public static MenuItem GetOpenedMenuFirstItem(this IProgramEditorToolbar toolbar)
        {
            // The menus are checked in a fixed order and the first open one wins; the method
            // returns null when none is open.
            if (toolbar.FunctionBlocksMenuHeader.IsSubmenuOpen)
            {
                return toolbar.FirstFunctionBlockMenuItem;
            }
            if (toolbar.XorMenuHeader.IsSubmenuOpen)
            {
                return toolbar.FirstXorMenuItem;
            }
            if (toolbar.OtherMenuHeader.IsSubmenuOpen)
            {
                return toolbar.FirstOtherMenuItem;
            }
            return null;
        }

        /// <summary>
        /// Opens the menu corresponding to a ladder action.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="ladderAction">The ladder action.</param>
        public static void OpenMenu(this IProgramEditorToolbar toolbar, LadderAction ladderAction)
        {
            // Opening a menu also sets the presenter flag and moves keyboard focus to the menu's
            // first item, so that item's KeyUp receives Up, Down and Enter. Any other action does
            // nothing, although the presenter is still fetched.
            ProgramWorkspacePresenter programWorkspacePresenter = GetProgramWorkspacePresenter();
            switch (ladderAction)
            {

                case LadderAction.OpenFunctionBlocksMenu:
                case LadderAction.AddFunctionBlock:
                    toolbar.FunctionBlocksMenuHeader.IsSubmenuOpen = true;
                    programWorkspacePresenter.LadderToolbarMenuOpened = true;
                    Keyboard.Focus(toolbar.FirstFunctionBlockMenuItem);
                    break;
                case LadderAction.OpenOperationsMenu:
                case LadderAction.AddXor:
                    toolbar.XorMenuHeader.IsSubmenuOpen = true;
                    programWorkspacePresenter.LadderToolbarMenuOpened = true;
                    Keyboard.Focus(toolbar.FirstXorMenuItem);
                    break;
                case LadderAction.OpenCoilsMenu:
                case LadderAction.AddOther:
                    toolbar.OtherMenuHeader.IsSubmenuOpen = true;
                    programWorkspacePresenter.LadderToolbarMenuOpened = true;
                    Keyboard.Focus(toolbar.FirstOtherMenuItem);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the toolbar menu.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        public static void CloseMenu(this IProgramEditorToolbar toolbar)
        {
            // Closes every open menu, then always clears the presenter flag and gives focus back
            // to the enclosing PouView. The focus step needs the toolbar to be a UserControl
            // placed inside a PouView.
            if (toolbar.FunctionBlocksMenuHeader.IsSubmenuOpen)
            {
                toolbar.FunctionBlocksMenuHeader.IsSubmenuOpen = false;
            }
            if (toolbar.XorMenuHeader.IsSubmenuOpen)
            {
                toolbar.XorMenuHeader.IsSubmenuOpen = false;
            }
            if (toolbar.OtherMenuHeader.IsSubmenuOpen)
            {
                toolbar.OtherMenuHeader.IsSubmenuOpen = false;
            }
            ProgramWorkspacePresenter programWorkspacePresenter = GetProgramWorkspacePresenter();
            programWorkspacePresenter.LadderToolbarMenuOpened = false;
            PouView pouView = TreeHelper.FindVisualAncestor<PouView>(toolbar as UserControl);
            pouView.Focus();
        }
        /// <summary>
        /// Adds an element of the selected tool's kind on the selected cell of the selected rung, floating
        /// until Enter places it, as the shortcut keys do (joined up in branch mode; no output in a transition).
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        public static void AddSelectedTool(this IProgramEditorToolbar toolbar)
        {
            // Nothing is added without a controller and a selected rung. Nothing is added either
            // when the controller is a TransitionPouController and the tool is one of OtherKinds,
            // such as Coil.
            if (toolbar.IlLadderController != null && toolbar.IlLadderController.SelectedRung != null
                && !(toolbar.IlLadderController is TransitionPouController && OtherKinds.Contains(toolbar.IlLadderController.SelectedTool)))
            {
                // Extended and multi selections are cleared first, so the new element becomes the
                // single selection.
                toolbar.IlLadderController.DesactivateLadderExtendedSelection();
                toolbar.IlLadderController.DesactivateLadderMultiSelection();
                // The element joins on its left. In branch mode it also joins upward and is added
                // with vertical outputs, making the connections Left | Up.
                Connections connections = Connections.Left;
                bool verticalOutputs = toolbar.IlLadderController.IsBranchingEnabled();
                if (verticalOutputs)
                {
                    connections |= Connections.Up;
                }
                LadderElementViewModel ladderElementAdded = toolbar.IlLadderController.SelectedRung.AddNewElement(toolbar.IlLadderController.SelectedTool, connections, verticalOutputs);
                toolbar.IlLadderController.UpdateLadderSelection(ladderElementAdded, true);
            }
        }

        /// <summary>
        /// Handles the key up event.
        /// </summary>
        /// <param name="toolbar">The toolbar.</param>
        /// <param name="key">The key that was released.</param>
        /// <param name="menu">The menu that was handling the key.</param>
        /// <returns>Returns a value indicating whether the event was handled.</returns>
        public static bool HandleKeyUp(this IProgramEditorToolbar toolbar, Key key, MenuItem menu)
        {
            bool handled = false;
            // Enter checks the selected item of the menu that holds the sender, which sets
            // SelectedTool, then closes and adds just as a click does. If no item is selected, the
            // previous SelectedTool is added.
            if (key == Key.Return)
            {
                MenuItem parentItem = menu.Parent as MenuItem;
                MenuItem selectedItem = GetSelectedItem(parentItem);
                if (selectedItem != null)
                {
                    selectedItem.IsChecked = true;
                }
                CloseMenu(toolbar);
                AddSelectedTool(toolbar);
                handled = true;
            }
            else if (key == Key.Escape)
            {
                // Escape closes the menu but leaves handled false.
                CloseMenu(toolbar);
            }
            else if ((key == Key.Up || key == Key.Down))
            {
                MenuItem parentItem = menu.Parent as MenuItem;
                if (parentItem != null)
                {
                    parentItem = GetSelectedParentItem(parentItem);
                    List<MenuItem> items = parentItem.Items.Cast<MenuItem>().ToList();
                    // The selection moves cyclically within the level where it currently moves,
                    // skipping disabled items. This check keeps the skip loops from spinning
                    // forever when every item is disabled.
                    if (items.Any(i => i.IsEnabled))
                    {
                        int i = 0;
                        foreach (MenuItem item in items)
                        {
                            // When no item at this level is selected, the loop ends without
                            // changing the selection.
                            if (Selector.GetIsSelected(item))
                            {
                                int selectedItemIndex;
                                if (key == Key.Up)
                                {
                                    // Example with 5 items where item 1 is selected and item 0 is
                                    // disabled: Up goes to 0, finds it disabled, and wraps to 4.
                                    selectedItemIndex = i == 0 ? items.Count - 1 : i - 1;
                                    while (!items[selectedItemIndex].IsEnabled)
                                    {
                                        selectedItemIndex = selectedItemIndex == 0 ? items.Count - 1 : selectedItemIndex - 1;
                                    }
                                }
                                else
                                {
                                    // Example with 5 items where item 4 is selected: (4 + 1) % 5
                                    // wraps to 0.
                                    selectedItemIndex = (i + 1) % items.Count;
                                    while (!items[selectedItemIndex].IsEnabled)
                                    {
                                        selectedItemIndex = (selectedItemIndex + 1) % items.Count;
                                    }
                                }
                                Selector.SetIsSelected(items[selectedItemIndex], true);
                                break;
                            }
                            i++;
                        }
                    }
                }
                handled = true;
            }
            else if ((key == Key.Right || key == Key.Left))
            {
                MenuItem parentItem = menu.Parent as MenuItem;
                if (parentItem != null)
                {
                    if (key == Key.Right)
                    {
                        // Right opens the selected item's submenu when it has children, and
                        // selects the first child.
                        MenuItem item = GetSelectedItem(parentItem);
                        if (item != null && item.HasItems)
                        {
                            item.IsSubmenuOpen = true;
                            Selector.SetIsSelected((DependencyObject)item.Items[0], true);
                        }
                    }
                    else
                    {
                        // Left closes the submenu at the deepest level where selection moves and
                        // reselects its header.
                        MenuItem parent = GetSelectedParentItem(parentItem);
                        if (parent != null)
                        {
                            parent.IsSubmenuOpen = false;
                            Selector.SetIsSelected(parent, true);

                        }
                    }
                }
                handled = true;
            }
            else
            {
                // Every other key is also marked handled, so Escape is the only key left for other
                // handlers.
                handled = true;
            }
            return handled;
        }
    }
}
