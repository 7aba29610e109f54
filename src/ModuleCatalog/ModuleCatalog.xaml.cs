using System.Windows.Controls;

using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCatalog
{
    using System.Diagnostics.CodeAnalysis;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCatalog;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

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
