/*
 * Shows system words in an Xceed grid that enters edit mode only on the edit command or a click on
 * the current cell. The help section id follows the data context: the input-status and
 * output-status groups get their own sections, and everything else gets SystemWord. When the
 * control is unloaded, any edit still open is committed, or cancelled if committing throws, so a
 * value typed into a cell is not left pending. Right-clicking an address or symbol cell copies its
 * text into the presenter's SearchText.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using AttachedProperties;
    using Business.Controllers.ModuleProgramWorkspace.Mapping;
    using Entities;
    using Entities.Program;
    using Helpers;
    using Xceed.Wpf.DataGrid;

    /// <summary>
    /// Interaction logic for SystemWordDataGrid.xaml
    /// </summary>
    public partial class SystemWordDataGrid : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemWordDataGrid"/> class.
        /// </summary>
        public SystemWordDataGrid()
        {
            this.InitializeComponent();

            // Removing the control from the visual tree raises Unloaded, and that is where a
            // half-finished cell edit gets committed.
            this.Unloaded += this.ApplyCancelButtons_ApplyButtonClick;

            this.DataContextChanged += this.OnDataContextChanged;

            // Resizes the width of the columns
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int> { 3 });

            // Editing starts only on the edit command or a click on the current cell
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue != null)
            {
                // The new data context is read as a ProgramTreeItemType; for example,
                // GroupInputStatus selects the InputStatus help section.
                if ((ProgramTreeItemType)args.NewValue == ProgramTreeItemType.GroupInputStatus)
                {
                    this.SetValue(HelpProperty.SectionIdProperty, "InputStatus");
                }
                else if ((ProgramTreeItemType)args.NewValue == ProgramTreeItemType.GroupOutputStatus)
                {
                    this.SetValue(HelpProperty.SectionIdProperty, "OutputStatus");
                }
                else
                {
                    this.SetValue(HelpProperty.SectionIdProperty, "SystemWord");
                }
                return;
            }
            {
                // This is reached only when the data context was cleared, so the help section
                // falls back to SystemWord.
                this.SetValue(HelpProperty.SectionIdProperty, "SystemWord");
            }
        }

        /// <summary>
        /// Called when [context menu opening].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ContextMenuEventArgs"/> instance containing the event data.</param>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            if (element != null && element.ContextMenu != null)
            {
                element.ContextMenu.DataContext = this.dataGrid.DataContext;

                // A data context that is not a ProgramWorkspacePresenter gives null here, so the
                // search step below is skipped.
                ProgramWorkspacePresenter dataContext = this.dataGrid.DataContext as ProgramWorkspacePresenter;

                if (dataContext != null)
                {
                    DependencyObject dep = (DependencyObject)e.OriginalSource;

                    // Climbs to the enclosing DataCell, since the right-click usually lands on an
                    // element inside the cell.
                    while ((dep != null) && !(dep is DataCell))
                    {
                        dep = VisualTreeHelper.GetParent(dep);
                    }

                    if (dep != null && dep is DataCell)
                    {
                        DataCell dataCell = dep as DataCell;
                        if (dataCell.FieldName.Equals("BaseObject.Address") || dataCell.FieldName.Equals("Symbol"))
                        {
                            dataContext.SearchText = System.Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To commit modified value when one change directly in dataGrid
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The RoutedEventArgs"/> instance containing the event data.</param>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Commits whatever cell is still being edited; if committing throws, the edit is
                // cancelled instead and the exception goes no further.
                this.dataGrid.EndEdit();
            }
            catch
            {
                this.dataGrid.CancelEdit();
            }
        }
    }
}
