/*
 * Code-behind for the user information view; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    /// <summary>
    /// Interaction logic for UserInformationsView.xaml
    /// </summary>
    public partial class UserInformationsView : UserControl
    {
        #region ctor

        public UserInformationsView()
        {
            InitializeComponent();
        }
        #endregion ctor
    }
}
