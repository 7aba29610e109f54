/*
 * Prism event published when the commissioning tree selection changes. Its payload carries the
 * selected item type and a flag for running a firmware update.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning
{
    public class CommissioningTreeSelectionChangeEvent : CompositePresentationEvent<CommissioningTreeSelectionChangeEventArgs>
    {
    }

    public class CommissioningTreeSelectionChangeEventArgs : EventArgs
    {
        public CommissioningTreeSelectionChangeEventArgs()
        {
            // Defaults are no item type (None) and no firmware update until the publisher sets
            // them.
            CommissioningTreeItemType = CommissioningTreeItemType.None;
            RunFirmwareUpdate = false;
        }

        public bool RunFirmwareUpdate
        {
            get;set;
        }

        public CommissioningTreeItemType CommissioningTreeItemType { get; set; }
    }
}
