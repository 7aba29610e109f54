/*
 * Shows pulse-output I/O objects in a draggable mapping grid whose columns follow the presenter's
 * selected generator type. Each time the DataContext changes, the view moves its PropertyChanged
 * subscription to the new presenter and applies the current type at once. Later changes to that
 * one property re-run the same column update. After any visibility change, the last visible column
 * is auto-fitted. Right-clicking an address or symbol cell copies its value into the presenter's
 * search text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.IOObjects
{
    /// <summary>
    /// Interaction logic for PulseTrainOutputMappingMask.xaml
    /// </summary>
    public partial class PulseTrainOutputMappingMask : DragableFromWorkspaceView
    {
        private GridColumnResizeHelper _gridColumnResizer;

        public PulseTrainOutputMappingMask()
        {
            InitializeComponent();

            // Subscribing here also catches the first DataContext that arrives by inheritance
            // after construction, which is where the first column layout is applied.
            dataGrid.DataContextChanged += OnDataContextChanged;

            // Allow one-click editing
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        // Handles changed DataContext to hang on to PropertyChanged events
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ProgramWorkspacePresenter oldViewModel = args.OldValue as ProgramWorkspacePresenter;
            ProgramWorkspacePresenter newViewModel = args.NewValue as ProgramWorkspacePresenter;

            // Dropping the old presenter's subscription stops a replaced presenter from still
            // changing this grid's columns and from keeping this view reachable through its event.
            if (oldViewModel != null)
            {
                oldViewModel.PropertyChanged -= OnProgramWorkspacePresenterPropertyChanged;
            }

            if (newViewModel != null)
            {
                newViewModel.PropertyChanged += OnProgramWorkspacePresenterPropertyChanged;

                // PropertyChanged only fires on later changes, so the current type is applied
                // right away. Otherwise the columns would keep their markup defaults until the
                // first change.
                UpdateVisibleColumns(newViewModel.SelectedPulseGeneratorType);
            }
        }

        private void OnProgramWorkspacePresenterPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            ProgramWorkspacePresenter viewModel = sender as ProgramWorkspacePresenter;
            // The property name is matched as a literal string, so renaming the presenter property
            // silently stops these updates.
            if (viewModel != null && args.PropertyName == "SelectedPulseGeneratorType")
            {
                UpdateVisibleColumns(viewModel.SelectedPulseGeneratorType);
            }
        }

        /// <summary>
        /// TruePtp shows only SignalFrequency. TruePtoCy or TruePtoCw shows BaseObject.TimeBase and
        /// Preset and hides SignalFrequency. Any other value hides all three, leaving Address and
        /// Symbol.
        /// </summary>
        private void UpdateVisibleColumns(PtoTypeEnum selectedPulseGeneratorType)
        {
            dataGrid.Columns["SignalFrequency"].Visible = (selectedPulseGeneratorType == PtoTypeEnum.TruePtp);

            dataGrid.Columns["BaseObject.TimeBase"].Visible = (selectedPulseGeneratorType == PtoTypeEnum.TruePtoCy || selectedPulseGeneratorType == PtoTypeEnum.TruePtoCw);
            dataGrid.Columns["Preset"].Visible = (selectedPulseGeneratorType == PtoTypeEnum.TruePtoCy || selectedPulseGeneratorType == PtoTypeEnum.TruePtoCw);

            // Last with a predicate throws when no column is visible; this method never hides
            // Address or Symbol. In the markup order, TruePtp makes SignalFrequency (index 2) the
            // last visible column, TruePtoCw makes Preset (index 4) last, and any other type makes
            // Symbol (index 1) last.
            int lastColumnIndex = dataGrid.Columns.Last(e => e.Visible).Index;
            GridColumnResizeHelper.AutoFit(dataGrid, new List<int> { lastColumnIndex });
        }

        /// <summary>
        /// Mirrors the counter mapping view. The DataContext must be a ProgramWorkspacePresenter or
        /// null. The visual tree is walked up to the enclosing DataCell, and only address or symbol
        /// cells update the search text.
        /// </summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            if (element != null && element.ContextMenu != null)
            {
                // Let the ContextMenu have the same data context as the Grid it is showing up from
                element.ContextMenu.DataContext = dataGrid.DataContext;
                
                ProgramWorkspacePresenter presenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
                if (presenter != null)
                {
                    // Get Cell 
                    DependencyObject dependencyObject = (DependencyObject)e.OriginalSource;
                    while (dependencyObject != null && !(dependencyObject is DataCell))
                    {
                        dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                    }

                    if (dependencyObject != null)
                    {
                        DataCell dataCell = dependencyObject as DataCell;
                        if (dataCell.FieldName.Equals("BaseObject.Address") || dataCell.FieldName.Equals("Symbol"))
                        {
                            // Copy cell text into the Location TextBox
                            presenter.SearchText = System.Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }
    }
}
