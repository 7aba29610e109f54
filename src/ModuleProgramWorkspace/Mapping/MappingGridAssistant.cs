namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping
{
    using System.Windows;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;

    /// <summary>
    /// The assistant of a grid row: one assistant window at a time.
    /// </summary>
    public partial class MappingGrid
    {
        /// <summary>
        /// Shows the assistant of the row in a popup window (its view comes from the data template of
        /// the row's type), or brings the open assistant to the front.
        /// </summary>
        /// <param name="e">the row whose assistant opens (none for a cross references result, which opens its rung)</param>
        private void OnProgramDataOpenAssistant(ProgramDataOpenAssistantEventArgs e)
        {
            if (e.DataConfigurationViewModel == null)
            {
                return;
            }

            if (_assistantWindows != null)
            {
                _assistantWindows.Activate();
                return;
            }

            _assistantWindows = new PopupWindows
            {
                PopupContent = e.DataConfigurationViewModel,
                Owner = Application.Current != null ? Application.Current.MainWindow : null,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            _assistantWindows.Closed += this.OnAssistantClosed;
            _assistantWindows.Show();
        }
    }
}
