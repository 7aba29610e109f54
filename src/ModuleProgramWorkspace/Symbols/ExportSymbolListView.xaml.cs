/*
 * Code-behind for the symbol-list export control. The constructor only loads the XAML and ignores
 * the owner window it receives.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// Interaction logic for ExportSymbolListView.xaml
    /// </summary>
    public partial class ExportSymbolListView : UserControl
    {
        public ExportSymbolListView(Window owner)
        {
            this.InitializeComponent();
        }
    }
}
