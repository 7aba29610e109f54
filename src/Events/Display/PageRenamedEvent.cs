/*
 * Prism event carrying a page's old and new name. The event class is internal, while its payload
 * is public.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    class PageRenamedEvent: CompositePresentationEvent<PageRenamedEventArgs>
    {
    }

    public class PageRenamedEventArgs : EventArgs
    {
        public string OldName {get; set;}
        public string NewName { get; set; }
    }
}
