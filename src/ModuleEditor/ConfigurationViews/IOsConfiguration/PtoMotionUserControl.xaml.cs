using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// The pulse generator a configuration view edits.
    /// </summary>
    public partial class PtoMotionUserControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PtoMotionUserControl"/> class.
        /// </summary>
        public PtoMotionUserControl()
        {
            this.InitializeComponent();
        }
    }
}
