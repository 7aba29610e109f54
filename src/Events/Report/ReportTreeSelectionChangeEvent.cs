/*
 * Prism event for report tree selection changes. Its payload holds the selected item type (None by
 * default) and a report Guid, which stays Guid.Empty unless set.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report
{
    public class ReportTreeSelectionChangeEvent :CompositePresentationEvent<ReportTreeSelectionChangeEventArgs>
    {
    }

    public class ReportTreeSelectionChangeEventArgs : EventArgs
    {
        public ReportTreeSelectionChangeEventArgs()
        {
            ReportTreeItemType = ReportTreeItemType.None;
        }

        public ReportTreeItemType ReportTreeItemType { get; set; }
        public Guid ReportGuid { get; set; }

    }


}
