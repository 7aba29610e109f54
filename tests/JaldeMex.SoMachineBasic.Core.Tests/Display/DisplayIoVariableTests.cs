/*
 * Checks that a display I/O variable naming an input the CPU lacks carries one message. After the
 * input is added, a run of ValidateIoElements succeeds and clears that message.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayIoVariableTests
    {
        [Fact]
        public void AnIoMustBeOneOfTheHardwareAndIsCheckedAgainWhenTheHardwareChanges()
        {
            // The context is a shared singleton, so a new project is set to start from empty
            // hardware.
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var cpu = new CpuDeviceObject();
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu = cpu;
            // The CPU has no inputs yet, so %I0.3 cannot match any of them.
            var input = (IOVariableViewModel)VariableViewModel.Create("%I0.3");
            input.Revalidate();
            Assert.Single(input.Messages);

            cpu.DigitalInputs.Add(new DiscretInput { Address = "%I0.3" });

            // The input's messages are expected to be clear only after this revalidation of all
            // I/O elements.
            Assert.True(DisplayValidatorManager.Instance.ValidateIoElements());
            Assert.Empty(input.Messages);
        }
    }
}
