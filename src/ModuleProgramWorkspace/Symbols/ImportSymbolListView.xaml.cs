/*
 * Code-behind for the symbol-list import control. The constructor only loads the XAML and ignores
 * the owner window it receives.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// Interaction logic for ImportSymbolListView.xaml
    /// </summary>
    public partial class ImportSymbolListView : UserControl
    {
        public ImportSymbolListView(Window owner)
        {
            this.InitializeComponent();
        }
    }
}
