/*
 * Lookless ladder constant block control; the static constructor makes WPF pick up a default style
 * keyed to this type.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderConstantBlock : System.Windows.Controls.Control
    {
        #region Constructors

        static CustomLadderConstantBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderConstantBlock), new FrameworkPropertyMetadata(typeof(CustomLadderConstantBlock)));
        }

        #endregion
    }
}
