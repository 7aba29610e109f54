/*
 * Code-behind for the Grafcet editor toolbar: a user control whose only logic is loading its XAML
 * content in the constructor.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    /// <summary>
    /// Interaction logic for GrafcetEditorToolbar.xaml
    /// </summary>
    public partial class GrafcetEditorToolbar : UserControl 
    {
        public GrafcetEditorToolbar()
        {
            InitializeComponent();
        }
    }
}
