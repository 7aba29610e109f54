/*
 * Declares a container that gathers function block parameter elements and exposes its own
 * framework element.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public interface IFbParametersContainer
    {
        FrameworkElement UIElement { get; }

        void AddParameter(IFbParameterUIElement fbParameterElement);
    }
}
