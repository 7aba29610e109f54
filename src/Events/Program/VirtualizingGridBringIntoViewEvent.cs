/*
 * Prism event with a plain EventArgs payload, so it carries no data and only signals subscribers.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class VirtualizingGridBringIntoViewEvent :
        CompositePresentationEvent<EventArgs>
    {
    }
}
