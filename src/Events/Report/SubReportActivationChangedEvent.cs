/*
 * Internal Prism event whose payload identifies a sub report by Guid and says whether it is now
 * activated.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report
{
    class SubReportActivationChangedEvent :CompositePresentationEvent<SubReportActivationChangedEventArgs>
    {
    }

    public class SubReportActivationChangedEventArgs : EventArgs
    {
        public Guid Id { get; set; }
        public bool IsActivated { get; set; }
    }


}
