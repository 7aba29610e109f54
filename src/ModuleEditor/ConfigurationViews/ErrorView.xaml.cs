using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for ErrorView.xaml
    /// </summary>
    public partial class ErrorView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorView"/> class.
        /// </summary>
        public ErrorView()
        {
            this.InitializeComponent();
        }
    }
}
