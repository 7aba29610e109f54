/*
 * Checks how the mapping layer allocates and edits pulse-train-output function blocks and PID
 * objects in the shared project context. Each test replaces the current project first, because the
 * singleton context, its object lookup and the mapping controller all read that one project.
 * Blocks are created on lookup by address. The mapping controller builds view model rows from the
 * objects the rungs reference. ApplyAll writes edited rows back to the project only when no row
 * reports an error.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Mapping
{
    public class PtoPidTests
    {
        [Fact]
        public void PtoBlocksAreAllocatedByTheirPrefixWithTheirKindAndAxis()
        {
            // A fresh project is needed because the context is a process-wide singleton, and
            // blocks left by another test would change the counts asserted below.
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            // Passing true creates the block on demand, and the count of 2 asserted next shows
            // that slot 0 is created too, so the list index matches the address number.
            var block = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%MCHOME1", true);

            var home = Assert.IsType<PtoFunctionBlock>(block);
            Assert.Equal(2, SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.PtoBlocks[ProgramTreeItemType.McHomePto].Count);
            Assert.Equal(ProgramElementTypes.McHomePto, home.ProgramElementType);
            // The Axis parameter already exists right after creation, before any axis is assigned.
            Assert.NotNull(home.Parameters["Axis"]);
            Assert.Equal(ProgramElementTypes.McReadActualPositionPto, ((PtoFunctionBlock)SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%MCREADPOS0", true)).ProgramElementType);
            Assert.Equal(ProgramElementTypes.McMotionTaskPto, ((PtoFunctionBlock)SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%MCMOTIONTASK0", true)).ProgramElementType);
            // Asking for index 0 allocates exactly one motion-task block, against the two created
            // for %MCHOME1.
            Assert.Single(SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.PtoBlocks[ProgramTreeItemType.McMotionTaskPto]);
        }

        [Fact]
        public void TheAxisIsAPulseTrainOutputConfiguredForMotion()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var cpu = new CpuDeviceObject();
            // Only %PTO0 has the motion type; %PTO1 exists but is a Pls output, which the axis
            // check below reports as disabled.
            cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Address = "%PTO0", Type = PtoTypeEnum.PtoMb });
            cpu.PulseTrainOutputs.Add(new PulseTrainOutput { Address = "%PTO1", Type = PtoTypeEnum.Pls });
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu = cpu;
            var pou = new IlLadderPou();
            // The rung's BLK instruction is what makes %MCSTOP0 the single row of the stop grid.
            pou.RungEntities.Add(new RungEntity { IlCode = "BLK %MCSTOP0" });
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);
            var controller = new MappingController { SelectedMappingType = ProgramTreeItemType.McStopPto };
            var row = Assert.IsType<PtoFunctionBlockViewModel>(Assert.Single(controller.AllDataObjectsVm));
            var stop = (PtoFunctionBlock)row.BaseObject;

            // %PTO2 is not among the CPU's outputs, so the row reports an invalid axis.
            stop.Axis = "%PTO2";
            Assert.Equal("PtoErrorIdInvalidAxis", row.Error);
            stop.Axis = "%PTO1";
            Assert.Equal("PtoErrorIdDisabledAxis", row.Error);
            // ApplyAll returns false while a row still carries an error.
            Assert.False(controller.ApplyAll());
            // A lowercase address passes the check, and the last assertion shows it is stored
            // exactly as typed.
            stop.Axis = "%pto0";
            Assert.True(controller.ApplyAll());
            Assert.Equal("%pto0", ((PtoFunctionBlock)SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.PtoBlocks[ProgramTreeItemType.McStopPto][0]).Axis);
        }

        [Fact]
        public void ThePidGridListsThePidsTheRungsUse()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var pou = new IlLadderPou();
            // Only %PID2 is referenced, yet the grid is expected to list PID0 and PID1 as well,
            // marked unused.
            pou.RungEntities.Add(new RungEntity { IlCode = "LD %M0\nBLK %PID2" });
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);

            var controller = new MappingController { SelectedMappingType = ProgramTreeItemType.Pids };

            Assert.Equal(new[] { "%PID0", "%PID1", "%PID2" }, controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));
            Assert.All(controller.AllDataObjectsVm, r => Assert.IsType<PidViewModel>(r));
            Assert.Equal(new[] { false, false, true }, controller.AllDataObjectsVm.Select(r => r.Used));
            // Building the grid allocated the PID objects in the project, each tagged with the PID
            // element type.
            Assert.Equal(ProgramElementTypes.Pid, SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.Pids[2].ProgramElementType);
        }
    }
}
