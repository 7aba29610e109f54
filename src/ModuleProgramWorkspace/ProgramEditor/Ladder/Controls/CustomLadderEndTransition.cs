/*
 * Lookless ladder end-transition control; the static constructor makes WPF pick up a default style
 * keyed to this type.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderEndTransition : System.Windows.Controls.Control
    {
        #region Constructors

        static CustomLadderEndTransition()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderEndTransition), new FrameworkPropertyMetadata(typeof(CustomLadderEndTransition)));
        }

        #endregion
    }
}
