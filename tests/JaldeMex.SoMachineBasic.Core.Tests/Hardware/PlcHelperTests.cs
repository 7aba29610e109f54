/*
 * Checks PlcHelper.UpdateMessageBlocks as the controller's ports change. A message block on the
 * second serial port keeps that port while Cartridge2 is a CART-SL with an extra serial line
 * configuration. Once Cartridge2 becomes a CART-AI2 without one, that block is set to None, and
 * the block on the first port is left as it was.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Hardware
{
    public class PlcHelperTests
    {
        [Fact]
        public void AMessageBlockOnASecondSerialLineTheControllerNoLongerHasSendsOnNone()
        {
            // The project is built directly and passed in, not installed on SoMachineBasicContext.
            var project = new SoMachineBasicProject();
            var serial1 = new MessageBlock { Port = MessagePortEnum.Serial1 };
            var serial2 = new MessageBlock { Port = MessagePortEnum.Serial2 };
            project.SoftwareConfiguration.Messages.Add(serial1);
            project.SoftwareConfiguration.Messages.Add(serial2);
            project.HardwareConfiguration.Plc.Cartridge2 = new CartridgeObject("CART-SL") { AdditionalSerialLineConfiguration = new SerialLineConfiguration() };

            PlcHelper.UpdateMessageBlocks(project);
            Assert.Equal(MessagePortEnum.Serial2, serial2.Port);

            project.HardwareConfiguration.Plc.Cartridge2 = new CartridgeObject("CART-AI2");
            PlcHelper.UpdateMessageBlocks(project);
            Assert.Equal(MessagePortEnum.None, serial2.Port);
            Assert.Equal(MessagePortEnum.Serial1, serial1.Port);
        }
    }
}
