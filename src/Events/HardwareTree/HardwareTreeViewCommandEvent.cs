/*
 * Part of UI.Presenters.Events.HardwareTree kept beside the views: its payload carries the
 * RequestedCommand of ModuleEditor/Events, which this assembly holds.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Events;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    /// <summary>
    /// Published when the hardware tree asks the configuration to remove or rename a device.
    /// </summary>
    public class HardwareTreeViewCommandEvent : CompositePresentationEvent<HardwareTreeViewCommandEventArgs>
    {
    }

    /// <summary>
    /// The command asked.
    /// </summary>
    public class HardwareTreeViewCommandEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareTreeViewCommandEventArgs"/> class.
        /// </summary>
        public HardwareTreeViewCommandEventArgs(RequestedCommand requestedCommand)
        {
            this.RequestedCommand = requestedCommand;
        }

        /// <summary>Gets the command asked.</summary>
        public RequestedCommand RequestedCommand { get; private set; }
    }
}
