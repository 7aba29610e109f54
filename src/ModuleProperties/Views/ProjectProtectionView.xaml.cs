/*
 * Code-behind for the project protection view; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    /// <summary>
    /// Interaction logic for ProjectProtectionView.xaml
    /// </summary>
    public partial class ProjectProtectionView : UserControl
    {
        #region ctor

        public ProjectProtectionView()
        {
            InitializeComponent();
        }
        #endregion ctor

    }
}
