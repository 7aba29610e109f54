using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// A device of the configuration (the controller or an extension): its inputs and counters.
    /// </summary>
    public class DeviceObject : EntityBase
    {
        public DeviceObject()
        {
            this.DigitalInputs = new ObservableCollection<DiscretInput>();
            this.HighSpeedCounters = new ObservableCollection<HighSpeedCounter>();
        }

        public ObservableCollection<DiscretInput> DigitalInputs { get; private set; }

        public ObservableCollection<HighSpeedCounter> HighSpeedCounters { get; private set; }
    }
}
