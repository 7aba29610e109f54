/*
 * Code-behind for a status icon whose click handler asks the main presenter's attached view to
 * navigate to the connection view. InitializeComponent loads the control's markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    /// <summary>
    /// Interaction logic for CommissioningTabStatusIcon.xaml
    /// </summary>
    public partial class CommissioningTabStatusIcon : UserControl
    {
        public CommissioningTabStatusIcon()
        {
            InitializeComponent();
        }

        private void OnIconStatusClick(object sender, MouseButtonEventArgs e)
        {
            // The 'as' cast yields null when DataContext is unset or is not a MainPresenter, and
            // the click is then ignored.
            var mainPresenter = DataContext as MainPresenter;

            if (mainPresenter != null)
            {
                mainPresenter.AttachedView.NavigateToConnectionView();
            }
        }
    }
}
