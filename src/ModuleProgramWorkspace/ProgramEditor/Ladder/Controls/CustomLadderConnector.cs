/*
 * Lookless ladder connector control; the static constructor makes WPF pick up a default style
 * keyed to this type.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderConnector : System.Windows.Controls.Control
    {
        #region Constructors

        static CustomLadderConnector()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderConnector), new FrameworkPropertyMetadata(typeof(CustomLadderConnector)));
        }

        #endregion
    }
}
