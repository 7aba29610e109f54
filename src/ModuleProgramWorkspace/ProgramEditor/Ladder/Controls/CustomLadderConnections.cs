/*
 * Lookless ladder connections control; the static constructor makes WPF pick up a default style
 * keyed to this type.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderConnections : System.Windows.Controls.Control
    {
        #region Constructors

        static CustomLadderConnections()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderConnections), new FrameworkPropertyMetadata(typeof(CustomLadderConnections)));
        }

        #endregion
    }
}
