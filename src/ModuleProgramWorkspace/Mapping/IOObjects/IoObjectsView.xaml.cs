/*
 * Code-behind for a view built around an Xceed DataGrid. The constructor sets column sizing and
 * edit triggers, then listens for DataContext changes. The view's own DataContext is read as a
 * ProgramTreeItemType and mapped to a help section id. The grid's DataContext is used as a
 * ProgramWorkspacePresenter by the context-menu handler, which hands it to the menu. When the
 * right-clicked cell is an address or symbol cell, the handler copies that cell's content into the
 * presenter's SearchText.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.IOObjects
{
    using System.Diagnostics.CodeAnalysis;

    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties;

    /// <summary>
    /// Implements the ioobjects view.
    /// </summary>
    public partial class IoObjectsView 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IoObjectsView" /> class.
        /// </summary>
        public IoObjectsView()
        {
            InitializeComponent();

            var gridcolumRe = new GridColumnResizeHelper();
            var gridwidth = new List<int> { 3 };
            // The grid and the single column number 3 go to the same resize helper that
            // ScheduleBlockDataGrid uses.
            gridcolumRe.AjustColumnsSize(this.dataGrid, gridwidth);
            // Editing starts only through the begin-edit command or a click on the already current
            // cell.
            this.dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.BeginEditCommand | Xceed.Wpf.DataGrid.EditTriggers.ClickOnCurrentCell;

            this.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // A null DataContext keeps whatever help section id was set last.
            if (args.NewValue != null)
            {
                // Unboxing cast: any non-null DataContext that is not a ProgramTreeItemType throws
                // InvalidCastException.
                switch ((ProgramTreeItemType)args.NewValue)
                {
                    case ProgramTreeItemType.InAnalog:
                        SetValue(HelpProperty.SectionIdProperty, "ProgramAnalogInput");
                        break;
                    case ProgramTreeItemType.OutAnalog:
                       SetValue(HelpProperty.SectionIdProperty, "ProgramAnalogOutput");
                        break;
                    case ProgramTreeItemType.InDigital:
                       SetValue(HelpProperty.SectionIdProperty, "ProgramDigitalInput");
                        break;
                    case ProgramTreeItemType.OutDigital:
                      SetValue(HelpProperty.SectionIdProperty, "ProgramDigitalOutput");
                        break;
                    // Every other item type shares the generic IO objects help section.
                    default:
                      SetValue(HelpProperty.SectionIdProperty, "ProgramIoObjects");
                        break;
                }
            }
        }
         /// <summary>
        /// Handles the event when a context menu is about to be displayed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var controlSender = sender as FrameworkElement;
            // Without a FrameworkElement sender that has a context menu, nothing is changed.
            if (controlSender != null && controlSender.ContextMenu != null)
            {
                ((ContextMenu)controlSender.ContextMenu).DataContext = ((FrameworkElement)this.dataGrid).DataContext;

                // A direct cast that throws on another type; a null DataContext skips the
                // search-text update.
                var datacontext = (ProgramWorkspacePresenter)((FrameworkElement)this.dataGrid).DataContext;

                if (datacontext != null)
                {
                    // Walk up from the clicked element to its enclosing DataCell, or to null when
                    // the click was outside any cell, such as on a header.
                    DependencyObject dependencyObject = e.OriginalSource as DependencyObject;
                    while (dependencyObject != null && (!(dependencyObject is Xceed.Wpf.DataGrid.DataCell)))
                    {
                        dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                    }

                    if (dependencyObject != null)
                    {
                        Xceed.Wpf.DataGrid.DataCell datacelleamefocus = dependencyObject as Xceed.Wpf.DataGrid.DataCell;
                        // Unlike ScheduleBlockDataGrid, both the address and the Symbol columns
                        // feed SearchText.
                        if (datacelleamefocus.FieldName.Equals("BaseObject.Address")
                            || datacelleamefocus.FieldName.Equals("Symbol"))
                        {
                            datacontext.SearchText = Convert.ToString(datacelleamefocus.Content);
                        }
                    }
                }
            }
        }
    }
}
