using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Helpers on the controller of the configuration.
    /// </summary>
    public static partial class PlcHelper
    {
        /// <summary>
        /// Gets the controller as it was before the last change of the graphic configuration.
        /// </summary>
        public static Plc Backup { get; private set; }

        /// <summary>
        /// Keeps the controller's devices as they are before a change.
        /// </summary>
        public static void CreatePlcBackup(Plc plc)
        {
            var backup = new Plc { Cpu = plc.Cpu, Cartridge1 = plc.Cartridge1, Cartridge2 = plc.Cartridge2 };
            foreach (var module in plc.Extensions)
            {
                backup.Extensions.Add(module);
            }

            Backup = backup;
        }

        /// <summary>
        /// Gives a cartridge the analog addresses of the first slot (%IW0.100, ...).
        /// </summary>
        public static void UpdateIoAddressForCartridge1(CartridgeObject cartridge)
        {
            UpdateIoAddressForCartridge(cartridge, 100);
        }

        /// <summary>
        /// Gives a cartridge the analog addresses of the second slot (%IW0.200, ...).
        /// </summary>
        public static void UpdateIoAddressForCartridge2(CartridgeObject cartridge)
        {
            UpdateIoAddressForCartridge(cartridge, 200);
        }

        private static void UpdateIoAddressForCartridge(CartridgeObject cartridge, int firstIndex)
        {
            for (var i = 0; i < cartridge.AnalogInputs.Count; i++)
            {
                cartridge.AnalogInputs[i].Index = firstIndex + i;
                cartridge.AnalogInputs[i].Address = "%IW0." + (firstIndex + i);
            }

            for (var i = 0; i < cartridge.AnalogOutputs.Count; i++)
            {
                cartridge.AnalogOutputs[i].Index = firstIndex + i;
                cartridge.AnalogOutputs[i].Address = "%QW0." + (firstIndex + i);
            }
        }
    }
}
