/*
 * Checks the program workspace's settings and object pages: which tree node a function-block
 * element maps to and back, which mapping page a tree node selects, applying a drum's steps, the
 * default Grafcet transition and undo of step edits, MAST and fast task edits, and applying or
 * cancelling object edits. The workspace and undo service are the ones shared with the program
 * tree tests. The constructor puts in a fresh project, and the Program property reads whatever
 * project is current. Each edit is made on a value held by the workspace; save or apply commands
 * write it to the project, and cancel commands reset it from the project.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.ProgramWorkspace
{
    public class WorkspaceSettingsTests
    {
        // The workspace of the program tree's tests: one workspace follows the current project, as in the application.
        private readonly UndoRedoService _undoRedo = Tests.Program.ProgramTreeTests.SharedUndoRedo;
        /// <summary>
        /// The constructor does not reset this workspace's selected node or edited values, so each
        /// test sets the node or value it depends on before checking it.
        /// </summary>
        private readonly ProgramWorkspaceController _workspace = Tests.Program.ProgramTreeTests.SharedWorkspace;

        /// <summary>
        /// xUnit runs the constructor before each test, so allocations such as one drum or two
        /// timers start from an empty project.
        /// </summary>
        public WorkspaceSettingsTests()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
        }

        /// <summary>
        /// The current project is read on every access and not cached, so it stays in step with the
        /// constructor's new project.
        /// </summary>
        private static SoftwareConfiguration Program
        {
            get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration; }
        }

        [Fact]
        public void FunctionBlocksFindTheirToolboxNodeAndBack()
        {
            ProgramTreeItemType node;
            // Function-block element types map to tree nodes whose names can differ, such as Pid
            // to PIDStructure and McHomePto to HomePto. A plain contact has no node and returns
            // false.
            Assert.True(ProgramTreeItemTypeHelper.TryGetTreeItemType(ProgramElementTypes.Timer, out node));
            Assert.Equal(ProgramTreeItemType.Timer, node);
            Assert.True(ProgramTreeItemTypeHelper.TryGetTreeItemType(ProgramElementTypes.Pid, out node));
            Assert.Equal(ProgramTreeItemType.PIDStructure, node);
            Assert.True(ProgramTreeItemTypeHelper.TryGetTreeItemType(ProgramElementTypes.McHomePto, out node));
            Assert.Equal(ProgramTreeItemType.HomePto, node);
            Assert.False(ProgramTreeItemTypeHelper.TryGetTreeItemType(ProgramElementTypes.NormalContact, out node));

            ProgramElementTypes element;
            // In reverse, SCHeader gives Schedule, while the Mast task node has no element type.
            Assert.True(ProgramTreeItemTypeHelper.TryGetProgramElementType(ProgramTreeItemType.SCHeader, out element));
            Assert.Equal(ProgramElementTypes.Schedule, element);
            Assert.False(ProgramTreeItemTypeHelper.TryGetProgramElementType(ProgramTreeItemType.Mast, out element));
        }

        [Fact]
        public void EachObjectNodeOfTheTreeReachesItsKindAndAGrafcetPouNone()
        {
            // Each object node selects a mapping page of its own type.
            foreach (var node in new[] { ProgramTreeItemType.Input, ProgramTreeItemType.AnalogOutput, ProgramTreeItemType.InputAssembly, ProgramTreeItemType.GrafcetSteps })
            {
                this._workspace.SelectedProgramTreeItemType = node;
                this._workspace.UpdateSelectedMappingType();
                Assert.Equal(node, this._workspace.SelectedMappingType);
            }

            // This count belongs to the last node the loop selected, the Grafcet steps.
            Assert.Equal(200, this._workspace.AllDataObjectsVm.Count);
            // A Grafcet POU node is not an object page, so it selects None.
            this._workspace.SelectedProgramTreeItemType = ProgramTreeItemType.GrafcetPouNode;
            this._workspace.UpdateSelectedMappingType();
            Assert.Equal(ProgramTreeItemType.None, this._workspace.SelectedMappingType);
        }

        [Fact]
        public void TheDrumAssistantsStepsAreAppliedWhenTheirOutputsAreBitsToWrite()
        {
            // One drum is allocated in the fresh project. The DrumRegisterFB node selects the drum
            // page, whose view model is that drum.
            new MappingService().Allocate(Program.Drums, ProgramTreeItemType.Drum, 1);
            this._workspace.SelectedProgramTreeItemType = ProgramTreeItemType.DrumRegisterFB;
            this._workspace.UpdateSelectedMappingType();
            var drum = Assert.IsType<DrumViewModel>(this._workspace.SelectedDrumVm);

            drum.StepCount = 2;
            // A step whose outputs include %I0.0 cannot be applied. %Q0.1 and %M3 can, and the
            // steps are copied row by row, leaving the untouched first row empty.
            drum.StepRows[1].Outputs = "%I0.0";
            Assert.False(this._workspace.ApplySelectedDrumCommandCanExecute());
            drum.StepRows[1].Outputs = "%Q0.1 %M3";
            this._workspace.ApplySelectedDrumCommandExecute();
            Assert.Equal(new[] { string.Empty, "%Q0.1 %M3" }, ((Drum)Program.Drums[0]).Steps);
        }

        [Fact]
        public void ANewGrafcetPouHasTheDefaultTransitionAndItsStepsEditsAreUndone()
        {
            // A new MAST Grafcet POU has one transition holding a single rung of default code.
            this._workspace.AddNewGrafcetMastPouCommandExecute();
            var pou = (GrafcetPou)Program.MastPous.Single();
            Assert.Equal("LD 0\nENDT", pou.Elements.OfType<GrafcetTransition>().Single().TransitionPou.RungEntities.Single().IlCode);

            // The first controller that is not a transition controller belongs to a step. Undoing
            // its added rung leaves the single rung it started with.
            var step = (IlLadderController)this._workspace.GetPouController(pou).GrafcetElementControllers.First(c => !(c is TransitionPouController));
            step.AddNewRungCommandExecute();
            this._undoRedo.Undo();
            Assert.Single(step.Pou.RungEntities);
        }

        [Fact]
        public void MastTaskEditsAreCheckedSavedForUndoAndCancelled()
        {
            var edited = this._workspace.EditedCpuBehavior;
            edited.IsPeriodicScan = true;
            // A scan period equal to the watchdog period cannot be saved, but 20 can.
            edited.ScanPeriod = edited.WatchdogPeriod;
            Assert.False(this._workspace.SaveMastTaskCommandCanExecute());

            edited.ScanPeriod = 20;
            Assert.True(this._workspace.SaveMastTaskCommandCanExecute());
            this._workspace.SaveMastTaskCommandExecute();
            Assert.Equal(20, Program.CpuBehavior.ScanPeriod);
            Assert.True(Program.CpuBehavior.IsPeriodicScan);

            // Undo reverts both the project's CPU behaviour and the edited copy.
            this._undoRedo.Undo();
            Assert.False(Program.CpuBehavior.IsPeriodicScan);
            Assert.False(edited.IsPeriodicScan);

            // Cancel reloads the edited values from the project, so the watchdog set to 0 returns
            // to the saved value.
            edited.WatchdogPeriod = 0;
            Assert.True(this._workspace.CancelMastTaskCommandCanExecute());
            this._workspace.CancelMastTaskCommandExecute();
            Assert.Equal(Program.CpuBehavior.WatchdogPeriod, edited.WatchdogPeriod);
        }

        [Fact]
        public void FastTaskPeriodIsSavedWhenPositiveAndCancelled()
        {
            // A period of 0 cannot be saved. After 5 is saved, cancelling the edit to 7 brings the
            // edited value back to 5.
            this._workspace.EditedFastTaskPeriod = 0;
            Assert.False(this._workspace.SaveFastTaskCommandCanExecute());
            this._workspace.EditedFastTaskPeriod = 5;
            this._workspace.SaveFastTaskCommandExecute();
            Assert.Equal(5, Program.FastTaskPeriod);

            this._workspace.EditedFastTaskPeriod = 7;
            this._workspace.CancelFastTaskCommandExecute();
            Assert.Equal(5, this._workspace.EditedFastTaskPeriod);
        }

        [Fact]
        public void ObjectEditsOfTheSelectedNodeAreAppliedOrCancelled()
        {
            // Two timers are allocated, and the TimerFB node selects the Timer page. Its rows line
            // up with the project's timers by index.
            new MappingService().Allocate(Program.Timers, ProgramTreeItemType.Timer, 2);
            this._workspace.SelectedProgramTreeItemType = ProgramTreeItemType.TimerFB;
            this._workspace.UpdateSelectedMappingType();
            Assert.Equal(ProgramTreeItemType.Timer, this._workspace.SelectedMappingType);

            // Editing a row's symbol makes apply available. Cancelling for the Timer type restores
            // the row's empty symbol from the project.
            this._workspace.AllDataObjectsVm[1].Symbol = "Delay";
            Assert.True(this._workspace.ApplyAllCommandCanExecute());
            this._workspace.CancelAllCommandExecute(ProgramTreeItemType.Timer);
            Assert.True(string.IsNullOrEmpty(this._workspace.AllDataObjectsVm[1].Symbol));

            this._workspace.AllDataObjectsVm[1].Symbol = "Delay";
            // Applying writes the symbol to the project's timer and clears the Dirty flag on every
            // row.
            this._workspace.ApplyAllCommandExecute(ProgramTreeItemType.Timer);
            Assert.Equal("Delay", Program.Timers[1].Symbol);
            Assert.DoesNotContain(this._workspace.AllDataObjectsVm, r => r.Dirty);

            // The Mast node has no mapping page. After UpdateDisplayedView, the workspace shows
            // the task view instead.
            this._workspace.SelectedProgramTreeItemType = ProgramTreeItemType.Mast;
            this._workspace.UpdateSelectedMappingType();
            this._workspace.UpdateDisplayedView();
            Assert.Equal(ProgramTreeItemType.None, this._workspace.SelectedMappingType);
            Assert.Equal(WorkspaceViewType.TaskMaster, this._workspace.DisplayedView);
        }
    }
}
