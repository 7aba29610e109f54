/*
 * A ladder operation block with no logic of its own. Its whole look comes from the default style
 * keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderOperationBlock : Control
	{
		static CustomLadderOperationBlock()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderOperationBlock), new FrameworkPropertyMetadata(typeof(CustomLadderOperationBlock)));
		}
	}
}
