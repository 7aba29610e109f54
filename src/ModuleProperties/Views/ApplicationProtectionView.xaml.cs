/*
 * Code-behind for the application protection view; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    /// <summary>
    /// Interaction logic for ApplicationProtectionView.xaml
    /// </summary>
    public partial class ApplicationProtectionView : UserControl
    {
        #region ctor

        public ApplicationProtectionView()
        {
            InitializeComponent();
        }
        #endregion ctor
    }
}
