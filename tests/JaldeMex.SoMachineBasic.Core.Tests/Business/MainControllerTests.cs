/*
 * Checks that the main controller's program status follows the project: an Error raised through
 * the application context is shown, and making a new project current brings it back to Ok.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Tests.Hardware;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Business
{
    public class MainControllerTests
    {
        [Fact]
        public void ProgramStatusOfAFailedCheckIsNotTheOpenedProjects()
        {
            // The test context is built only for what its constructor sets up; the instance itself
            // is not kept.
            new HardwareTestContext();
            var controller = new MainController();
            SoMachineBasicContext.Instance.ApplicationContext.RaiseProgramStatusChanged(new ProgramStatusEventArgs(MessageLevel.Error));
            Assert.Equal(MessageLevel.Error, controller.ProgramStatus);

            // The project switch alone must reset the status.
            new SoMachineBasicProject().MakeCurrent();

            Assert.Equal(MessageLevel.Ok, controller.ProgramStatus);
        }
    }
}
