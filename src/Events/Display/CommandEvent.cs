/*
 * Prism publish/subscribe event carrying a CommandEventArgs payload.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class CommandEvent : CompositePresentationEvent<CommandEventArgs>
    {
    }
}
