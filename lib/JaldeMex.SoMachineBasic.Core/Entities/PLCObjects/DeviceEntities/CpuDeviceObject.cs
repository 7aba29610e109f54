using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The CPU of the controller.
    /// </summary>
    public class CpuDeviceObject : ControllerBaseObject
    {
        private int _maxCartridge;

        /// <summary>
        /// Gets or sets how many cartridges the CPU takes.
        /// </summary>
        public int MaxCartridge
        {
            get { return this._maxCartridge; }
            set { this.SetValue(ref this._maxCartridge, value, "MaxCartridge"); }
        }
    }
}
