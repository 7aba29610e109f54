using System.Collections.Generic;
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
            var ptos = new List<PulseTrainOutput>
            {
                new PulseTrainOutput { Address = "%PTO0", Type = PtoTypeEnum.PtoMb, SwLimitsEnabled = true, SoftwareLowLimit = -100, SoftwareHighLimit = 100 },
                new PulseTrainOutput { Address = "%PTO1", Type = PtoTypeEnum.PtoPls }
            };
            var table = new MotionTaskTable();
            table.MotionSteps.Add(new MotionStep { Pto = "%PTO0", Type = MotionStepTypeEnum.MoveAbsolute, Position = 50, Velocity = 1000, Acceleration = 10, Deceleration = 10 });
            Assert.Empty(table.Validate(ptos));

            Assert.Equal("PtoErrorIdSwPositionLimitP", new MotionStep { Pto = "%PTO0", Type = MotionStepTypeEnum.MoveAbsolute, Position = 150, Velocity = 1, Acceleration = 1, Deceleration = 1 }.GetError(0, ptos));
            Assert.Equal("PtoErrorIdInvalidVelocityValue", new MotionStep { Pto = "%PTO0", Type = MotionStepTypeEnum.MoveRelative, Acceleration = 1, Deceleration = 1 }.GetError(0, ptos));
            Assert.Equal("PtoErrorIdInvalidStepMotionTask", new MotionStep { Pto = "%PTO1", Type = MotionStepTypeEnum.SetPosition }.GetError(0, ptos));
            Assert.Equal("PtoErrorIdInvalidStepMotionTask", new MotionStep { Pto = "%PTO0", Type = MotionStepTypeEnum.Halt, Deceleration = 1 }.GetError(0, ptos));
            Assert.Equal("PtoErrorIdInvalidTransitionMotionTask", new MotionStep { Pto = "%PTO0", Type = MotionStepTypeEnum.SetPosition, Next = MotionStepNextEnum.BlendingPrevious }.GetError(0, ptos));
        }
    }
}
