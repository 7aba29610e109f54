using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A high speed counter of a device and its thresholds.
    /// </summary>
    public class HighSpeedCounter : EntityBase
    {
        public HighSpeedCounter()
        {
            this.Address = string.Empty;
            this.Thresholds = new ObservableCollection<Threshold>();
        }

        public string Address { get; set; }

        public ObservableCollection<Threshold> Thresholds { get; private set; }
    }
}
