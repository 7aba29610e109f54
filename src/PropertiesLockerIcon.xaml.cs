/*
 * Unlocks the current project when the lock icon is clicked. It asks the main presenter's attached
 * view for the project's protection password and clears IsPasswordLocked only when that call
 * returns true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    /// <summary>
    /// Interaction logic for PropertiesLockerIcon.xaml
    /// </summary>
    public partial class PropertiesLockerIcon : UserControl
    {
        public PropertiesLockerIcon()
        {
            InitializeComponent();
        }

        private void OnMouseLeftClick(object sender, MouseButtonEventArgs e)
        {
            // Marking the click as handled stops it from bubbling up to parent elements.
            e.Handled = true;
            var presenter = DataContext as MainPresenter;
            if (presenter != null)
            {
                var result = presenter.AttachedView.AskPassword(presenter.CurrentProject.GlobalProperties.ProjectProtection);
                if (result)
                {
                    presenter.CurrentProject.IsPasswordLocked = false;
                }
            }
        }
    }
}
