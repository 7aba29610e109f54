using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ConfigurationBehavior
{
    /// <summary>
    /// Cpu Behavior Configuration User Control
    /// </summary>
    public partial class CpuBehaviorConfiguration : UserControl
    {
        /// <summary>
        /// Creates the Cpu Behavior Configuration User Control and Initializes the CpuBehaviorConfiguration
        /// </summary>
        public CpuBehaviorConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle the event when the list is clicked (only clicks are done)
        /// handle the select list behavior at mouse down to handle unselect behavior even under undo /redo
        /// </summary>
        /// <param name="sender">source of the event </param>
        /// <param name="e">mouse event arguments.</param>
        private void ListBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // if Ctrl is depressed the change selection to implement unselect
            if (Keyboard.IsKeyDown(Key.LeftCtrl))
                e.Handled = true;
        }
    }
}
