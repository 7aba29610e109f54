namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences
{
    using System.Windows;

    /// <summary>
    /// The class CrossReferencesView.xaml names so that the markup compiler numbers its elements; the
    /// view shown is CrossReferencesView, whose own NavigateToAssistant handles the result button.
    /// </summary>
    public partial class CrossReferencesViewLayout
    {
        /// <summary>
        /// The result button's handler as this class's compiled markup names it; this class is never shown.
        /// </summary>
        private void NavigateToAssistant(object sender, RoutedEventArgs e)
        {
        }
    }
}
