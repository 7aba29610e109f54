/*
 * Shows the program debug message list and turns the warning and error toggle buttons into filter
 * calls on the debug message service. Each show or hide handler also reads the other toggle's
 * state. Showing one kind while the other is checked activates everything. Hiding one kind while
 * the other is unchecked deactivates everything. In every other case only the one remaining kind
 * is activated. The view creates its own ProgramDebugPresenter as its DataContext.
 */
#region

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties;
using IDebugMessageService =
    JaldeMex.Automation.SoMachineBasic.Business.Services.Program.IDebugMessageService;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Debug
{
    using Controls = System.Windows.Controls;
    using Primitives = System.Windows.Controls.Primitives;

    /// <summary>
    /// Interaction logic for ProgramDebugView.xaml
    /// </summary>
    public partial class ProgramDebugView : UserControl
    {
        private readonly IDebugMessageService _debugMessageService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramDebugView"/> class.
        /// </summary>
        public ProgramDebugView()
        {
            // Resolved once and kept for the lifetime of the view.
            _debugMessageService = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IDebugMessageService>();
            InitializeComponent();
            DataContext = new ProgramDebugPresenter();
        }

        private void ListBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Selection is cleared only when the pointer is outside the list, so a click inside
            // the list keeps the item it is selecting.
            if (!debugList.IsMouseOver)
            {
                debugList.SelectedItem = null;
            }
        }

        private void ShowWarning_Click(object sender, RoutedEventArgs e)
        {
            // Example: errors already checked, then warnings shown, so both kinds become active.
            // If ErrorButton is null or its state is unknown, only warnings are activated.
            if (ErrorButton != null && ErrorButton.IsChecked.HasValue && ErrorButton.IsChecked.Value)
            {
                _debugMessageService.ActivateEverything();
            }
            else
            {
                _debugMessageService.ActivateWarningMessage();
            }
        }

        private void ShowError_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors ShowWarning_Click with the roles of the two toggles swapped.
            if (WarningButton != null && WarningButton.IsChecked.HasValue && WarningButton.IsChecked.Value)
            {
                _debugMessageService.ActivateEverything();
            }
            else
            {
                _debugMessageService.ActivateErrorMessage();
            }
        }


        private void HideWarning_Click(object sender, RoutedEventArgs e)
        {
            // Example: errors unchecked, then warnings hidden, so nothing stays visible.
            // Otherwise, including a null button or an unknown state, errors alone are activated.
            if (ErrorButton != null && ErrorButton.IsChecked.HasValue && !ErrorButton.IsChecked.Value)
            {
                _debugMessageService.DesactivateEverything();
            }
            else
            {
                _debugMessageService.ActivateErrorMessage();
            }
        }

        private void HideError_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors HideWarning_Click: with warnings unchecked nothing remains, otherwise
            // warnings alone stay active.
            if (WarningButton != null && WarningButton.IsChecked.HasValue && !WarningButton.IsChecked.Value)
            {
                _debugMessageService.DesactivateEverything();
            }
            else
            {
                _debugMessageService.ActivateWarningMessage();
            }
        }
    }
}
