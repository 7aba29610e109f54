using System.Windows.Controls;

using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCatalog
{
    using System.Diagnostics.CodeAnalysis;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Module.Catalog;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCatalog;
    using JaldeMex.Automation.SoMachineBasic.LabelsInterfaces.GlobalApplication;
    using JaldeMex.Automation.SoMachineBasic.LabelsInterfaces.GlobalApplication.Tooltips;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.TaskManagement;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using JaldeMex.Automation.SoMachineBasic.UI.Services;

    /// <summary>
    /// Interaction logic for ModuleCatalog.xaml
    /// </summary>
    public partial class ModuleCatalog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCatalog"/> class.
        /// </summary>
        public ModuleCatalog()
        {
            InitializeComponent();
        }

    }
}
