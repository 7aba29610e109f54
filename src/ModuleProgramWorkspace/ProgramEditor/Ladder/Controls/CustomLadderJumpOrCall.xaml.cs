/*
 * A ladder jump or call element with no logic of its own. Its whole look comes from the default
 * style keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderJumpOrCall : Control
	{
		static CustomLadderJumpOrCall()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderJumpOrCall), new FrameworkPropertyMetadata(typeof(CustomLadderJumpOrCall)));
		}
	}
}
