/*
 * Prism event publishes the kind of item selected in the settings tree.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties
{
    public class PropertiesTreeSelectionChangeEvent : CompositePresentationEvent<PropertiesTreeSelectionChangeEventArgs>
    {
    }

    public class PropertiesTreeSelectionChangeEventArgs : EventArgs
    {
        public PropertiesTreeItemType PropertiesTreeItemType { get; set; }

        public PropertiesTreeSelectionChangeEventArgs()
        {
            // Defaults to None, so a payload published without setting the type reports no
            // selection.
            PropertiesTreeItemType = PropertiesTreeItemType.None;
        }
    }
}
