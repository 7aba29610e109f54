/*
 * Dialog body that shows a message above a list of conflicting items, both passed to the
 * constructor; the named controls exist only after InitializeComponent runs.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Dialog
{
    /// <summary>
    /// Interaction logic for ConflictsDialogContent.xaml
    /// </summary>
    public partial class ConflictsDialogContent : UserControl
    {
        public ConflictsDialogContent(string message, IEnumerable<string> conflictList)
        {
            this.InitializeComponent();
            this.messageTbk.Text = message;
            this.conflictList.ItemsSource = conflictList;
        }
    }
}
