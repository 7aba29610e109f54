/*
 * Code-behind for the company information view; its constructor does nothing beyond loading the
 * XAML.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    /// <summary>
    /// Interaction logic for CompanyInformationsView.xaml
    /// </summary>
    public partial class CompanyInformationsView : UserControl
    {
        #region ctor

        public CompanyInformationsView()
        {
            InitializeComponent();

        }
        #endregion ctor

    }
}
