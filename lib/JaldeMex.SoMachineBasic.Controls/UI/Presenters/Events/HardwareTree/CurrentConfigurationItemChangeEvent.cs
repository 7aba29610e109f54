using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    /// <summary>
    /// Published when the hardware tree or the graphic configuration selects another item.
    /// </summary>
    public class CurrentConfigurationItemChangeEvent : CompositePresentationEvent<CurrentConfigurationItemChangeEventArgs>
    {
    }

    /// <summary>
    /// The item selected: what it is, its device, its serial line port and who selected it.
    /// </summary>
    public class CurrentConfigurationItemChangeEventArgs : EventArgs
    {
        /// <summary>Gets or sets the device of the item.</summary>
        public DeviceObject Device { get; set; }

        /// <summary>Gets or sets what the item is.</summary>
        public ModuleHardwareTreeItemType Type { get; set; }

        /// <summary>Gets or sets the serial line port of the item.</summary>
        public int SerialLinePortNumber { get; set; }

        /// <summary>Gets or sets who selected the item.</summary>
        public object Sender { get; set; }
    }
}
