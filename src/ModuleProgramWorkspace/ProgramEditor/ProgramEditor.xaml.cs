using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor
{
    /// <summary>
    /// The editor of the program workspace (its DataContext is the workspace presenter): it shows
    /// the POU selected (the presenter's SelectedPouController) in the view of its kind, a
    /// <see cref="Controls.PouView"/> for a ladder or IL POU, the Grafcet editor (with the presenter as its presenter manager) for a Grafcet POU.
    /// The rung views find the presenter through it.
    /// </summary>
    public partial class ProgramEditor : UserControl
    {
        public ProgramEditor()
        {
            this.InitializeComponent();
        }
    }
}
