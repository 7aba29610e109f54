/*
 * Code-behind for the project information view; its constructor does nothing beyond loading the
 * XAML.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    /// <summary>
    /// Interaction logic for ProjectInformationsView.xaml
    /// </summary>
    public partial class ProjectInformationsView : UserControl
    {
        #region ctor

        public ProjectInformationsView()
        {
            InitializeComponent();
        }
        #endregion ctor
    }
}
