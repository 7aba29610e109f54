/*
 * Exercises the grafcet editor controller on a POU registered in the current project's MAST list:
 * step numbering and grid placement, linking steps through transitions with OR forks and
 * junctions, refused links, deletion, undo and redo, moving, copy and paste, step number
 * validation and cloning. xUnit builds a new instance per test, so each test gets its own POU,
 * controller and undo stack, while the project is reached through the shared
 * SoMachineBasicContext.Instance. Grid positions are given as row, then column.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Grafcet
{
    public class GrafcetControllerTests
    {
        private readonly UndoRedoService _undoRedo = new UndoRedoService();
        private readonly GrafcetPou _pou = new GrafcetPou();
        private readonly GrafcetController _controller;

        /// <summary>
        /// The hardware test context is created only for its side effects and not kept. The POU
        /// goes into MastPous before use, since step numbers are checked against the MAST POUs, as
        /// the first test shows.
        /// </summary>
        public GrafcetControllerTests()
        {
            new Hardware.HardwareTestContext();
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(this._pou);
            this._controller = new GrafcetController(this._pou) { UndoRedo = this._undoRedo };
        }

        /// <summary>
        /// Transitions currently in the POU, read anew on each access.
        /// </summary>
        private IEnumerable<GrafcetTransition> Transitions
        {
            get { return this._pou.Elements.OfType<GrafcetTransition>(); }
        }

        [Fact]
        public void StepsTakeTheFirstFreeNumberAndAFreeCellOfTheGrid()
        {
            var other = new GrafcetPou();
            other.Elements.Add(new GrafcetNodeStep(new GrafcetStepPou { StepNumber = 1 }));
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(other);

            // Another MAST POU already uses step 1, so the second step skips it: 0, then 2.
            Assert.Equal(0, this._controller.AddStep(0, 0).StepIlLadderPou.StepNumber);
            Assert.Equal(2, this._controller.AddStep(1, 0).StepIlLadderPou.StepNumber);
            Assert.False(this._controller.CanAddStep(1, 0));
            // (1, 0) is now taken, and a column equal to GridSize lies past the last cell.
            Assert.False(this._controller.CanAddStep(0, GrafcetController.GridSize));
            Assert.Equal(2, this._controller.GrafcetElementControllers.Count);
        }

        [Fact]
        public void LinkingTwoStepsPutsATransitionBetweenThemAndOrBranchesJoinMore()
        {
            var s0 = this._controller.AddStep(0, 0);
            var s1 = this._controller.AddStep(1, 0);
            var s2 = this._controller.AddStep(1, 1);

            // Linking two steps creates a transition wired both ways: it points at both steps and
            // each step points back at it.
            var t0 = (GrafcetTransition)this._controller.InsertLink(s0, s1);
            Assert.Same(s0, t0.From);
            Assert.Same(s1, t0.To);
            Assert.Same(t0, s0.To);
            Assert.Same(t0, s1.From);
            Assert.Equal(0, t0.Row);
            // Every IL line of the new transition's rungs must parse without error.
            Assert.All(t0.TransitionPou.RungEntities.SelectMany(r => r.InstructionLines), l => Assert.Null(IlLine.Parse(l.InstructionLine).Error));

            // s0 already has an outgoing transition, so a second link turns its output into an OR
            // fork whose branches keep the order t0 then t1; t1 sits in s2's column 1.
            var t1 = (GrafcetTransition)this._controller.InsertLink(s0, s2);
            var fork = Assert.Single(this._pou.Elements.OfType<GrafcetOrFork>());
            Assert.Same(fork, s0.To);
            Assert.Equal(new IGrafcetElement[] { t0, t1 }, fork.To);
            Assert.Equal(1, t1.Column);

            // s1 already has an incoming transition, so linking s2 to it inserts an OR junction
            // gathering t0 and t2, in that order.
            var t2 = (GrafcetTransition)this._controller.InsertLink(s2, s1);
            var junction = Assert.Single(this._pou.Elements.OfType<GrafcetOrJunction>());
            Assert.Same(junction, s1.From);
            Assert.Same(junction, t2.To);
            Assert.Equal(new IGrafcetElement[] { t0, t2 }, junction.From);
        }

        [Fact]
        public void ATransitionsRungShowsItsConditionInLadderAndKeepsItsEndWhenEdited()
        {
            // With 11 ladder columns the transition end sits in the last column, index 10.
            SystemSettingsStore.Current.LadderEditor.ColumnCount = 11;
            var t0 = (GrafcetTransition)this._controller.InsertLink(this._controller.AddStep(0, 0), this._controller.AddStep(1, 0));
            var rung = this._controller.GrafcetElementControllers.OfType<TransitionPouController>().Single(c => c.Pou == t0.TransitionPou).Rungs[0];

            Assert.True(rung.IsLadderSelected);
            Assert.Equal("0", rung.LadderElements.GetItemFromCell(0, 0).Address);
            Assert.True(rung.LadderElements.GetItemFromCell(0, 10).IsEndTransition);
            rung.AddNewElement(ProgramElementTypes.NormalContact, new LadderCell { Row = 0, Column = 1 }).Address = "%I0.1";
            // The contact placed at column 1 is read as an AND after the opening LD and the ENDT
            // end is kept, giving these three IL lines.
            Assert.Equal("LD 0\nAND %I0.1\nENDT", rung.Entity.IlCode);
        }

        [Fact]
        public void LinksTheGrafcetCannotHoldAreRefused()
        {
            var s0 = this._controller.AddStep(0, 0);
            var s1 = this._controller.AddStep(1, 0);
            // s1 is already reached through an AND fork built by hand.
            var fork = new GrafcetAndFork();
            this._pou.Elements.Add(fork);
            fork.To.Add(s1);
            s1.From = fork;

            // Both links are refused with null, whether from another step or from the fork that
            // already feeds s1, and no transition is created.
            Assert.Null(this._controller.InsertLink(s0, s1));
            Assert.Null(this._controller.InsertLink(fork, s1));
            Assert.Empty(this.Transitions);
        }

        [Fact]
        public void DeletingAStepTakesItsTransitionsAndAForkLeftWithOneBranchGoes()
        {
            var s0 = this._controller.AddStep(0, 0);
            var s1 = this._controller.AddStep(1, 0);
            var s2 = this._controller.AddStep(1, 1);
            var t0 = (GrafcetTransition)this._controller.InsertLink(s0, s1);
            this._controller.InsertLink(s0, s2);

            // Removing s2 also removes the transition leading to it; the OR fork is left with one
            // branch, so it goes and s0 links straight to t0 again.
            this._controller.RemoveElements(new List<IGrafcetElement> { s2 });

            Assert.Equal(new IGrafcetElement[] { s0, s1, t0 }, this._pou.Elements);
            Assert.Same(t0, s0.To);
            Assert.Same(s0, t0.From);

            // Removing the last link deletes the transition and clears both steps' ends.
            this._controller.RemoveLink(s0, t0);
            Assert.Equal(new IGrafcetElement[] { s0, s1 }, this._pou.Elements);
            Assert.Null(s0.To);
            Assert.Null(s1.From);
        }

        [Fact]
        public void EditsAreUndoneAndRedoneAsAWhole()
        {
            var s0 = this._controller.AddStep(0, 0);
            var s1 = this._controller.AddStep(1, 0);
            var t0 = this._controller.InsertLink(s0, s1);

            // One Undo reverts the whole InsertLink: the transition and both step ends go back
            // together.
            this._undoRedo.Undo();
            Assert.Equal(new IGrafcetElement[] { s0, s1 }, this._pou.Elements);
            Assert.Null(s0.To);
            Assert.Null(s1.From);

            // Redo brings back the same transition instance, not a new one.
            this._undoRedo.Redo();
            Assert.Contains(t0, this._pou.Elements);
            Assert.Same(t0, s0.To);
        }

        [Fact]
        public void StepsMoveWithTheirTransitionsOnlyToFreeCells()
        {
            var s0 = this._controller.AddStep(0, 0);
            var s1 = this._controller.AddStep(1, 0);
            var t0 = (GrafcetTransition)this._controller.InsertLink(s0, s1);

            // (1, 0) holds s1, so the move is refused; moving to row 0, column 3 succeeds and the
            // transition follows to column 3, keeping row 0.
            Assert.False(this._controller.MoveSteps(new List<GrafcetNodeStep> { s0 }, new[] { System.Tuple.Create(1, 0) }));
            Assert.True(this._controller.MoveSteps(new List<GrafcetNodeStep> { s0 }, new[] { System.Tuple.Create(0, 3) }));
            Assert.Equal(3, s0.Column);
            Assert.Equal(3, t0.Column);
            Assert.Equal(0, t0.Row);
        }

        [Fact]
        public void CopiedStepsArePastedInFreeCellsWithNewNumbers()
        {
            var s0 = this._controller.AddStep(0, 0);
            var s1 = this._controller.AddStep(1, 1);
            this._controller.CopyElements(new List<IGrafcetElement> { s0, s1 });

            // Pasting keeps the copied steps' offset: at (0, 0) they would land on s0 and s1, and
            // at row GridSize - 1 the second step, one row lower, would fall off the grid.
            Assert.False(this._controller.CanPaste(0, 0));
            Assert.False(this._controller.CanPaste(GrafcetController.GridSize - 1, 0));
            var pasted = this._controller.PasteElements(2, 2).Cast<GrafcetNodeStep>().ToList();

            // Pasted at (2, 2), the steps take rows and columns 2 and 3, and numbers 2 and 3 since
            // 0 and 1 are in use.
            Assert.Equal(new[] { 2, 3 }, pasted.Select(s => s.StepIlLadderPou.StepNumber));
            Assert.Equal(new[] { 2, 3 }, pasted.Select(s => s.Row));
            Assert.Equal(new[] { 2, 3 }, pasted.Select(s => s.Column));
        }

        [Fact]
        public void StepNumbersMustBeStepsOfTheCpuAndNotTakenTwice()
        {
            var validation = new ProgramValidationService(null);
            this._controller.Validation = validation;
            var s0 = this._controller.AddStep(0, 0);
            var s1 = this._controller.AddStep(1, 0);
            // With GrafcetBitsMax at 10, valid step numbers run from 0 to 9.
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.GrafcetBitsMax = 10;

            Assert.True(validation.IsValidGrafcetStep(9));
            Assert.False(validation.IsValidGrafcetStep(10));
            // The existing-number check leaves out the step passed in: 0 is s0's own number, while
            // 1 belongs to s1.
            Assert.False(validation.IsExistingGrafcetStep(0, s0.StepIlLadderPou));
            Assert.True(validation.IsExistingGrafcetStep(1, s0.StepIlLadderPou));

            // Giving s1 the number 0 duplicates s0 and sets the POU status to Error; restoring 1
            // clears it.
            this._controller.ChangeStepNumber(s1, 0);
            Assert.Equal(MessageLevel.Error, this._controller.PouStatus);
            this._controller.ChangeStepNumber(s1, 1);
            Assert.NotEqual(MessageLevel.Error, this._controller.PouStatus);
        }

        [Fact]
        public void ACopyOfTheGrafcetKeepsItsLinksUnderNewIds()
        {
            var s0 = this._controller.AddStep(0, 0);
            var s1 = this._controller.AddStep(1, 0);
            var t0 = this._controller.InsertLink(s0, s1);

            // DictOldIdNewId maps each original element id to its copy's id, which lets the test
            // find the copies and check that their links point at copies, not originals.
            var copy = (GrafcetPou)this._pou.Clone();
            var copiedStep = (GrafcetNodeStep)copy.Elements.Single(e => e.Id == copy.DictOldIdNewId[s0.Id]);
            var copiedTransition = (GrafcetTransition)copiedStep.To;

            Assert.Equal(copy.DictOldIdNewId[t0.Id], copiedTransition.Id);
            Assert.Equal(copy.DictOldIdNewId[s1.Id], copiedTransition.To.Id);
            Assert.NotSame(s0.StepIlLadderPou, copiedStep.StepIlLadderPou);
            // The copied transition is found again from its copied transition POU's id.
            Assert.Same(copiedTransition, copy.GetParentGrafcetElementByPouId(copiedTransition.TransitionPou.Id));
        }

        [Fact]
        public void TakingABranchOfAnAndForkLeavesItsStepWithoutPrevious()
        {
            var s0 = this._controller.AddStep(1, 0);
            var s1 = this._controller.AddStep(1, 1);
            var s2 = this._controller.AddStep(1, 2);
            var s3 = this._controller.AddStep(0, 0);
            // Builds s3, a transition and an AND fork by hand, so the fork's branches are then
            // added through InsertLink.
            var fork = new GrafcetAndFork();
            var t = new GrafcetTransition(new GrafcetStepPou { IsTransition = true }) { From = s3, To = fork };
            s3.To = t;
            fork.From = t;
            this._pou.Elements.Add(t);
            this._pou.Elements.Add(fork);
            Assert.NotNull(this._controller.InsertLink(fork, s0));
            Assert.NotNull(this._controller.InsertLink(fork, s1));
            this._controller.InsertLink(fork, s2);

            // Removing one branch of the AND fork keeps the other two in order and leaves s2
            // without a predecessor, while s1 keeps the fork as its From.
            this._controller.RemoveLink(fork, s2);

            Assert.Equal(new IGrafcetElement[] { s0, s1 }, fork.To);
            Assert.Null(s2.From);
            Assert.Same(fork, s1.From);
        }
    }
}
