/*
 * Tests motion task tables, which are lists of motion steps. Each step names a pulse train output
 * by address and is checked against that output's type and software limits. GetError returns an
 * error id for one step at a given index, and Validate gathers the errors of a whole table. The
 * second test uses the assistant reached through MotionTaskTablesViewModel, which reads the
 * outputs of the CPU in the shared context's project. The assistant holds its steps apart from the
 * table and copies them in only when SaveCurrentViewModel finds every step valid.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using Xunit;

namespace JaldeMex.SoMachineBasic.Core.Tests.Mapping
{
    public class MotionTaskTableTests
    {
        [Fact]
        public void StepsAreValidatedAgainstTheirPulseTrainOutput()
        {
            // %PTO0 has software limits from -100 to 100, and %PTO1 is a PtoPls output without
            // limits.
            var ptos = new List<PulseTrainOutput>
            {
                new PulseTrainOutput { Address = "%PTO0", Type = PtoTypeEnum.PtoMb, SwLimitsEnabled = true, SoftwareLowLimit = -100, SoftwareHighLimit = 100 },
                new PulseTrainOutput { Address = "%PTO1", Type = PtoTypeEnum.PtoPls }
            };
            var table = new MotionTaskTable();
            table.MotionSteps.Add(new MotionStep { Pto = "%PTO0", Step = MotionStepTypeEnum.MoveAbsolute, Position = 50, Velocity = 1000, Acceleration = 10, Deceleration = 10 });
            Assert.Empty(table.Validate(ptos));

            // A position of 150 is above the high limit of 100.
            Assert.Equal("PtoErrorIdSwPositionLimitP", new MotionStep { Pto = "%PTO0", Step = MotionStepTypeEnum.MoveAbsolute, Position = 150, Velocity = 1, Acceleration = 1, Deceleration = 1 }.GetError(0, ptos));
            // A velocity left at its default is refused.
            Assert.Equal("PtoErrorIdInvalidVelocityValue", new MotionStep { Pto = "%PTO0", Step = MotionStepTypeEnum.MoveRelative, Acceleration = 1, Deceleration = 1 }.GetError(0, ptos));
            // SetPosition is not allowed on a PtoPls output.
            Assert.Equal("PtoErrorIdInvalidStepMotionTask", new MotionStep { Pto = "%PTO1", Step = MotionStepTypeEnum.SetPosition }.GetError(0, ptos));
            // Halt is refused as the first step; the assistant likewise offers Halt only from the
            // second step on.
            Assert.Equal("PtoErrorIdInvalidStepMotionTask", new MotionStep { Pto = "%PTO0", Step = MotionStepTypeEnum.Halt, Deceleration = 1 }.GetError(0, ptos));
            // A SetPosition step that blends with the previous step is refused with the transition
            // error.
            Assert.Equal("PtoErrorIdInvalidTransitionMotionTask", new MotionStep { Pto = "%PTO0", Step = MotionStepTypeEnum.SetPosition, Next = MotionStepNextEnum.BlendingPrevious }.GetError(0, ptos));
        }

        [Fact]
        public void TheAssistantAddsAndRemovesStepsAndWritesThemOnlyWhenValid()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var cpu = new CpuDeviceObject();
            cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Address = "%PTO0", Type = PtoTypeEnum.PtoMb });
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu = cpu;
            var table = new MotionTaskTable();
            var assistant = new MotionTaskTablesViewModel(table).MotionTaskTablesAssistantViewModel;
            var removeChanges = 0;
            assistant.RemoveStepCommand.CanExecuteChanged += (s, e) => removeChanges++;
            // With no step selected, removing is disabled.
            Assert.False(assistant.RemoveStepCommand.CanExecute(null));

            assistant.AddStepCommand.Execute(null);
            assistant.SelectedStep = assistant.Steps[0];
            // Selecting a step raises CanExecuteChanged and enables removal.
            Assert.True(removeChanges > 0 && assistant.RemoveStepCommand.CanExecute(null));
            Assert.DoesNotContain(MotionStepTypeEnum.Halt, assistant.AvailableStepTypes);
            var first = assistant.Steps[0];
            first.Pto = "%PTO0";
            first.Position = 500;
            first.Velocity = 1000;
            first.Acceleration = first.Deceleration = 10;
            assistant.AddStepCommand.Execute(null);
            assistant.SelectedStep = assistant.Steps[1];
            Assert.Contains(MotionStepTypeEnum.Halt, assistant.AvailableStepTypes);
            var kindChanges = 0;
            assistant.AvailableStepTypes.CollectionChanged += (s, e) => kindChanges++;
            // Working out the step types again with the same selection must not reset the list.
            assistant.UpdateSelectedStepAvailability();
            Assert.Equal(0, kindChanges);

            Assert.Equal("%PTO0", assistant.Steps[1].Pto);
            // The second step still has default values, so saving fails and the table stays empty.
            Assert.False(assistant.SaveCurrentViewModel());
            Assert.Empty(table.MotionSteps);
            assistant.Steps[1].Step = MotionStepTypeEnum.Halt;
            assistant.Steps[1].Deceleration = 10;
            Assert.True(assistant.SaveCurrentViewModel());
            // The first step was saved as MoveRelative, so that is the type a new step gets.
            Assert.Equal(new[] { MotionStepTypeEnum.MoveRelative, MotionStepTypeEnum.Halt }, table.MotionSteps.Select(s => s.Step));
            // Removing a step after the save leaves the assistant deeply dirty.
            assistant.RemoveStepCommand.Execute(null);
            Assert.True(assistant.DeepDirty);
        }
    }
}
