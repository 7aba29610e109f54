/*
 * Checks the memory consumption figures computed from the current project's rungs: each used
 * figure and its available counterpart must add up to the controller constants, and a program
 * without code gives no figures.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryConsumption;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    public class MemoryConsumptionTests
    {
        [Fact]
        public void UsedAndAvailableMemoryAddUpToTheControllersMemory()
        {
            // The comment line is not counted: four instruction lines in rung 0 plus one in rung 1
            // give the 5 asserted below.
            ProgramSamples.ProjectWithRungs("LD %M9\n(* comment *)\nST %MW3\nCAL %TM0\nCAL %TM0", "LD %M0");
            var controller = new MemoryConsumptionController(null);

            Assert.True(controller.UpdateMemoryConsumptionValues());

            Assert.Equal(5, controller.ProgramLinesUsed);
            Assert.Equal(MemoryConsumptionController.ProgramLinesCapacity, controller.ProgramLinesUsed + controller.ProgramLinesAvailable);
            Assert.Equal(4 * 2 + 2, controller.SimpleObjects);
            // The timer called twice counts as the configuration of a single function block.
            Assert.Equal(MemoryConsumptionController.FunctionBlockSize, controller.ObjectsConfiguration);
            Assert.Equal(MemoryConsumptionController.DataMemorySize, controller.ProgramData + controller.ObjectsConfiguration + controller.SimpleObjects + controller.Display + controller.DataMemoryAvailable);
        }

        [Fact]
        public void EmptyProgramGivesNoFigures()
        {
            ProgramSamples.ProjectWithRungs("");

            // An empty rung leaves nothing to measure, so the update returns false.
            Assert.False(new MemoryConsumptionController(null).UpdateMemoryConsumptionValues());
        }
    }
}
