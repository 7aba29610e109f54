using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    // The message blocks of the program, which follow the controller's serial lines.
    public static partial class PlcHelper
    {
        /// <summary>
        /// Brings the message blocks of the project's program in line with the serial lines of its
        /// controller after a cartridge moved: the CPU's line is the first, the CPU's additional line
        /// and the cartridges' lines follow; a block on a second line the controller no longer has
        /// (its cartridge was replaced) sends on none.
        /// </summary>
        public static void UpdateMessageBlocks(SoMachineBasicProject project)
        {
            var plc = project.HardwareConfiguration.Plc;
            var serialLines = 1 + new ControllerBaseObject[] { plc.Cpu, plc.Cartridge1, plc.Cartridge2 }
                                  .Count(c => c != null && c.AdditionalSerialLineConfiguration != null);
            if (serialLines >= 2)
            {
                return;
            }

            foreach (var block in project.SoftwareConfiguration.Messages.Where(b => b.Port == MessagePortEnum.Serial2))
            {
                block.Port = MessagePortEnum.None;
            }
        }
    }
}
