/*
 * Code-behind for a WPF trace view that applies the user's preferred language and selects relative
 * time when loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
    public partial class TraceView : UserControl
    {
        public TraceView()
        {
            InitializeComponent();
            // Setting Language from the IETF tag makes WPF bindings in this control format numbers
            // and dates for that culture.
            Language = XmlLanguage.GetLanguage(UserDataHelper.RetrievePreferedLanguage().IetfLanguageTag);
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Loaded can fire again when the control re-enters the visual tree, which resets the
            // choice to relative time each time.
            radioButtonRelativeTime.IsChecked = true;
        }
    }
}
