/*
 * Dialog body listing modules that fail a compatibility check under a message; InitializeComponent
 * must come first because it creates the messageTbk and moduleList controls being filled.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Dialog
{
    /// <summary>
    /// Interaction logic for ExpansionCompatibilityErrorDialogContent.xaml
    /// </summary>
    public partial class ExpansionCompatibilityErrorDialogContent : UserControl
    {
        public ExpansionCompatibilityErrorDialogContent(string message, IEnumerable<string> uncompatibleModules)
        {
            this.InitializeComponent();
            this.messageTbk.Text = message;
            this.moduleList.ItemsSource = uncompatibleModules;
        }
    }
}
