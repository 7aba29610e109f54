using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    using System.Diagnostics.CodeAnalysis;

	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    /// <summary>
    /// Interaction logic for SerialLineConfiguration.xaml.
    /// </summary>
    public partial class SerialLineConfiguration
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineConfiguration"/> class.
        /// </summary>
        public SerialLineConfiguration()
        {
            InitializeComponent();
        }

    }
}
