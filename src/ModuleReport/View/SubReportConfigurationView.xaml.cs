/*
 * Code-behind for the sub-report configuration view that only loads its XAML layout through
 * InitializeComponent; it sets no DataContext and holds no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    /// <summary>
    /// Interaction logic for SubReportConfigurationView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class SubReportConfigurationView
    {
        #region Constructor

        public SubReportConfigurationView()
        {
            
            InitializeComponent();
            
        }
        #endregion
    }
}
