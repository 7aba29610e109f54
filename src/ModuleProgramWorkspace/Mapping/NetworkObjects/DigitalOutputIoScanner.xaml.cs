/*
 * Code-behind for the digital output scanner grid, set up like the input scanner's grid but with a
 * fallback column whose header follows the project's CPU behaviour. The header reads the maintain
 * value title while MaintainOnFallback is true and the fallback title otherwise. The constructor
 * sets the header once, and each Loaded re-subscribes to the CPU behaviour's PropertyChanged and
 * refreshes it. Unloaded removes the subscription, and a right-click on an address or symbol cell
 * copies its text into the presenter's search.
 */
#define CODE_ANALYSIS
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    /// <summary>
    /// Interaction logic for DigitalOutputIoScanner.xaml
    /// </summary>
    public partial class DigitalOutputIoScanner
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalOutputIoScanner"/> class.
        /// </summary>
        public DigitalOutputIoScanner()
        {
            InitializeComponent();
            var wHelper = new GridColumnResizeHelper();
            // This grid passes the value 5 to the resize helper, where the input scanners pass 4.
            wHelper.AjustColumnsSize(dataGrid, new System.Collections.Generic.List<int>
                                               	{
                                               		5
                                               	});
            dataGrid.EditTriggers = EditTriggers.SingleClick;
            // The CPU behaviour object is captured once at construction, so the subscribe and
            // unsubscribe calls below always act on that same instance.
            var cpuBehaviorConfig =
                Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration
                    .CpuBehavior;
            Loaded += (s, e) =>
                          {
                              // Removing before adding keeps exactly one subscription, even when
                              // the view is loaded several times.
                              cpuBehaviorConfig.PropertyChanged -= OnCpuBehaviorPropertyChanged;
                              cpuBehaviorConfig.PropertyChanged += OnCpuBehaviorPropertyChanged;
                              // Refreshing on load picks up any change made while the view was
                              // unloaded and not listening.
                              UpdateFallbackColumnTitle();
                          };
            // Detaching on unload means the captured configuration no longer holds a reference to
            // this view through the handler.
            Unloaded += (s, e) => cpuBehaviorConfig.PropertyChanged -= OnCpuBehaviorPropertyChanged;
            
            UpdateFallbackColumnTitle(); 
            
        }

        private void OnCpuBehaviorPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes to any other CPU behaviour property leave the header alone.
            if (e.PropertyName == "MaintainOnFallback")
            {
               UpdateFallbackColumnTitle();
            }
        }

        private void UpdateFallbackColumnTitle()
        {
            // The flag is read again through the context's current project on every call, not from
            // the captured instance.
            dataGrid.Columns["FallbackValue"].Title =
            Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.
                MaintainOnFallback
                ? DisplayModules.Resources.LocalizationResources.headerMaintainValue
                : DisplayModules.Resources.LocalizationResources.headerNetworkObjectFallBack;
        }

        #endregion
        
        #region Event handlers
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var control = (FrameworkElement)sender;
            if (control != null && control.ContextMenu != null)
            {
                control.ContextMenu.DataContext = dataGrid.DataContext;

                var vPresenter = dataGrid.DataContext as ProgramWorkspacePresenter;
                if (vPresenter != null)
                {
                    DependencyObject rowOriginalSource = e.OriginalSource as DependencyObject;
                    // The walk climbs from the element that was right-clicked up to the nearest
                    // DataCell, and ends with null if there is none.
                    while (rowOriginalSource != null && !(rowOriginalSource is DataCell))
                    {
                        rowOriginalSource = VisualTreeHelper.GetParent(rowOriginalSource);
                    }

                    if (rowOriginalSource != null)
                    {
                        var clickedCell = rowOriginalSource as DataCell;
                        // Only the address and symbol fields set the presenter's search text, and
                        // any other cell leaves it unchanged.
                        if (clickedCell.FieldName.Equals("BaseObject.Address") || clickedCell.FieldName.Equals("Symbol"))
                        {
                            vPresenter.SearchText = (string)Convert.ToString(clickedCell.Content);
                        }
                    }
                }
            }            
        }  
        #endregion
    }
}
