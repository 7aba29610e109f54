/*
 * Exercises the program tree controller against the shared program workspace and undo service. It
 * covers adding, numbering, renaming, moving, deleting, copying and pasting POUs and rungs,
 * assigning free POUs to input events, watch lists, and holding back undo during a name edit.
 * Small view classes record what the controllers report, and a dictionary-backed service locator
 * hands the controllers the shared undo service, the workspace and a catalogue service. Each test
 * starts from a new empty project on the application context, while the workspace, undo service
 * and report view are static and reused. For that reason, tests that change the language the
 * report view answers set it back to IL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ReservedWordsChecker;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Program
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the constructor below runs before every test;
    /// only the static fields carry over between tests.
    /// </summary>
    public class ProgramTreeTests
    {
        /// <summary>
        /// Resolves services from a plain dictionary keyed by type; the key argument is ignored,
        /// and asking for an unregistered type fails in the dictionary lookup.
        /// </summary>
        private class Locator : ServiceLocatorImplBase
        {
            public readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

            protected override object DoGetInstance(Type serviceType, string key) { return Services[serviceType]; }

            /// <summary>
            /// Returns every registered object that is an instance of the requested type, so one
            /// object can answer for interfaces it was not registered under.
            /// </summary>
            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) { return Services.Values.Where(serviceType.IsInstanceOfType); }
        }

        /// <summary>
        /// Workspace view that keeps the text of every reported message and answers the POU
        /// language question with whatever Language holds.
        /// </summary>
        private class ReportView : IProgramWorkspaceView
        {
            public readonly List<string> Messages = new List<string>();
            public LanguageType Language = LanguageType.IL;

            public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
            {
                Messages.AddRange(messages.Select(m => m.Message));
            }

            public void AskApplyMappingChanges() { }
            public void ExpandConfiguration() { }
            public void SetFocusToPouView() { }
            /// <summary>
            /// Cross-reference searches land in the same Messages list as reports, so a test
            /// counting messages also counts these.
            /// </summary>
            public void ShowCrossReferences(string elementToSearch) { Messages.Add(elementToSearch); }
            public LanguageType AskPouLanguage() { return Language; }
        }

        /// <summary>
        /// Tree view that records each element named in a subroutine deletion error and answers the
        /// free POU question with Choice, whatever list is offered.
        /// </summary>
        private class TreeView : IProgramTreeView
        {
            public readonly List<string> DeletionErrors = new List<string>();
            public Subroutine Choice;

            public void BringTreeItemIntoView(object selectedTreeNodeViewModel) { }
            public void SetFocusInApplicationTreeView() { }
            public void SetFocusInToolTreeView() { }
            public void ShowSubroutineDeletionError(string linkedElement) { DeletionErrors.Add(linkedElement); }
            public Subroutine GetFreePouSelectionByDoubleClick() { return null; }
            public Subroutine AskFreePouSelection(IEnumerable<Subroutine> subroutines, Subroutine defaultItem) { return Choice; }
        }

        /// <summary>
        /// Exposes the controller's protected command handlers so tests can run commands without a
        /// UI.
        /// </summary>
        private class Tree : ProgramTreeController
        {
            public void AddPou() { AddNewPouCommandExecute(); }
            public void AddFreePou() { AddNewFreePouCommandExecute(); }
            public void CopyPous() { CopySelectedPousCommandExecute(); }
            public void PasteToFree() { PastePousCommandToTaskFreeExecute(); }
            public bool CanPastePous { get { return PastePousCommandCanExecute(); } }
            public void AddRung() { AddNewRungCommandExecute(); }
            public void InsertRung() { InsertRungCommandExecute(); }
            public void AssignFreePou(string address) { AssignFreePouCommandExecute(address); }
            public bool CanMove(int delta) { return MoveSelectedPousCommandCanExecute(delta); }
            public void AddWatchList() { AddNewWatchListCommandExecute(); }
            public void AddRungObjectsToWatchList() { AddRungObjectsToWatchListExecute(); }
            public void Unassign(Subroutine subroutine) { UnassignFreePouCommandExecute(subroutine); }
            public void Move(int delta) { MoveSelectedPousCommandExecute(delta); }
        }

        // One workspace for every test, as in the application: it follows the current project.
        internal static readonly UndoRedoService SharedUndoRedo = new UndoRedoService();
        private static readonly ReportView SharedReport = new ReportView();
        internal static readonly ProgramWorkspaceController SharedWorkspace = new ProgramWorkspaceController(SharedUndoRedo) { AttachedView = SharedReport };

        private readonly UndoRedoService _undoRedo = SharedUndoRedo;
        private readonly ProgramWorkspaceController _workspace = SharedWorkspace;
        private readonly ReportView _report = SharedReport;
        /// <summary>
        /// A new tree view for each test, so Choice and DeletionErrors start empty.
        /// </summary>
        private readonly TreeView _view = new TreeView();
        private readonly Tree _tree;

        public ProgramTreeTests()
        {
            // The report view is shared, so its messages are cleared here; message counts asserted
            // later hold only what the current test caused.
            this._report.Messages.Clear();
            var locator = new Locator();
            locator.Services[typeof(IUndoRedoService)] = this._undoRedo;
            locator.Services[typeof(IProgramWorkspaceController)] = this._workspace;
            locator.Services[typeof(ICatalogueService)] = new CatalogueService();
            // The locator provider is replaced for each test, registering the same undo service
            // and workspace but a new catalogue service.
            ServiceLocator.SetLocatorProvider(() => locator);
            // A new empty project for each test lets the POU and rung index assertions start from
            // a known state.
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            this._tree = new Tree { AttachedView = this._view };
        }

        /// <summary>
        /// Looked up on every access, so it reads the project set for the running test.
        /// </summary>
        private static Entities.Program.SoftwareConfiguration Program
        {
            get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration; }
        }

        [Fact]
        public void NameRulesRefuseReservedLongAndDuplicateNames()
        {
            // Check returns null for an accepted name and a message otherwise; an empty name is
            // not treated as a duplicate of an existing empty name.
            Assert.Null(NameRules.Check(string.Empty, new[] { string.Empty }));
            Assert.Null(NameRules.Check("Conveyor", new[] { "Pump" }));
            // LD is refused even with no other names, and a name one character over MaxLength is
            // refused too.
            Assert.NotNull(NameRules.Check("LD", new string[0]));
            Assert.NotNull(NameRules.Check(new string('a', NameRules.MaxLength + 1), new string[0]));
            // "pump" clashes with "Pump", so duplicates are compared without regard to case.
            Assert.NotNull(NameRules.Check("pump", new[] { "Pump" }));
        }

        [Fact]
        public void NewPouAnsweredInStOrFbdGetsARungInIlOrLadder()
        {
            // An ST answer yields a first rung in IL and an FBD answer one in LD, as the assertion
            // below checks in that order.
            SharedReport.Language = LanguageType.ST;
            this._tree.AddPou();
            SharedReport.Language = LanguageType.FBD;
            this._tree.AddPou();
            // Language is put back because the report view is shared with later tests.
            SharedReport.Language = LanguageType.IL;

            Assert.Equal(new[] { LanguageType.IL, LanguageType.LD }, Program.MastPous.Select(p => ((IlLadderPou)p).RungEntities[0].Language));
        }

        [Fact]
        public void AddedPousAreNumberedSelectedAndUndone()
        {
            this._tree.AddPou();
            SharedReport.Language = LanguageType.LD;
            this._tree.AddPou();
            SharedReport.Language = LanguageType.IL;

            // POU indexes start at 1 in a new project, and the POU added last becomes the selected
            // one with its own controller.
            Assert.Equal(new[] { 1, 2 }, Program.MastPous.Select(p => p.PouIndex));
            Assert.Equal(new[] { LanguageType.IL, LanguageType.LD }, Program.MastPous.Select(p => ((IlLadderPou)p).RungEntities[0].Language));
            Assert.Equal(Program.MastPous[1], this._workspace.SelectedPouController.Pou);
            Assert.Equal(2, this._workspace.PouControllers.Count);

            // One undo removes only the second POU; redo brings it back.
            this._undoRedo.Undo();
            Assert.Single(Program.MastPous);
            this._undoRedo.Redo();
            Assert.Equal(2, Program.MastPous.Count);
        }

        [Fact]
        public void DeletingPousKeepsTheIndexesAndUndoPutsThemBack()
        {
            this._tree.AddPou();
            this._tree.AddPou();
            var first = Program.MastPous[0];
            // Selecting the first POU makes it the target of the delete command.
            this._workspace.SelectedPouController = this._workspace.GetPouController(first.Id);

            this._tree.DeleteSelectedPousCommandExecute();

            // The remaining POU, formerly index 2, is renumbered to 1.
            Assert.Equal(1, Program.MastPous.Single().PouIndex);
            this._undoRedo.Undo();
            // Undo restores the same instance at its old position, with both indexes as before.
            Assert.Same(first, Program.MastPous[0]);
            Assert.Equal(new[] { 1, 2 }, Program.MastPous.Select(p => p.PouIndex));
        }

        [Fact]
        public void ARefusedNameIsReportedAndNotKept()
        {
            this._tree.AddPou();
            this._tree.AddPou();
            Program.MastPous[0].Name = "Pump";

            // PUMP is refused as a case-insensitive duplicate of Pump, so the second name stays
            // empty and one message is reported.
            Program.MastPous[1].Name = "PUMP";

            Assert.Equal(string.Empty, Program.MastPous[1].Name);
            Assert.Single(this._report.Messages);
            // The refused rename left no undo step, so a single undo reverts the first POU's
            // rename to Pump.
            this._undoRedo.Undo();
            Assert.Equal(string.Empty, Program.MastPous[0].Name);
        }

        [Fact]
        public void MovedPousKeepTheirControllersInOrder()
        {
            this._tree.AddPou();
            this._tree.AddPou();
            var second = Program.MastPous[1];

            // The last POU cannot move down. Moving it up by one swaps it with the first and
            // renumbers it to 1, and the controllers follow the same order.
            Assert.False(this._tree.CanMove(1));
            this._tree.Move(-1);

            Assert.Same(second, Program.MastPous[0]);
            Assert.Equal(1, second.PouIndex);
            Assert.Equal(Program.MastPous, this._workspace.PouControllers.Select(c => c.Pou));
            // Undo restores its index 2.
            this._undoRedo.Undo();
            Assert.Equal(2, second.PouIndex);
        }

        [Fact]
        public void RungsAreAddedInsertedAndDeletedInOrder()
        {
            this._tree.AddPou();
            // Adding a POU selects it, so this controller holds the new POU and its first rung.
            var pou = (IlLadderController)this._workspace.SelectedPouController;
            var first = pou.Pou.RungEntities[0];
            this._tree.AddRung();
            // AddRung appended a second rung; with the first selected, InsertRung puts a third
            // ahead of it, pushing its index from 0 to 1.
            pou.SelectedRung = pou.GetRungController(first.Id);
            this._tree.InsertRung();

            Assert.Equal(3, pou.Rungs.Count);
            Assert.Equal(1, first.RungIndex);
            // Rung controllers stay in the same order as the entities.
            Assert.Equal(pou.Pou.RungEntities.Select(r => r.Id), pou.Rungs.Select(r => r.Entity.Id));

            // After a delete the two remaining rungs are renumbered, the first again at index 0;
            // rung indexes start at 0, whereas POU indexes start at 1.
            this._tree.DeleteSelectedRungsCommandExecute();
            Assert.Equal(2, pou.Rungs.Count);
            Assert.Equal(0, pou.Pou.RungEntities[0].RungIndex);
        }

        [Fact]
        public void CtrlClickedRungsAndPousStaySelectedWhenTheTreeSelectsThemAgain()
        {
            this._tree.AddPou();
            this._tree.AddPou();
            var pou = (IlLadderController)this._workspace.SelectedPouController;
            this._tree.AddRung();
            this._tree.AddRung();
            // Three rungs: the one each new POU starts with, plus the two added.
            var rungs = pou.Rungs.ToList();
            pou.SelectedRung = rungs[0];

            // The tree answers each change of the selected rung (or POU) by setting it again.
            pou.ToggleSelectionOnRung(rungs[2]);
            pou.SelectedRung = rungs[2];
            // Echoing the toggled rung keeps both selected, so the delete removes rungs 0 and 2
            // and leaves rungs[1].
            Assert.Equal(new[] { rungs[0], rungs[2] }, pou.SelectedRungs);
            this._tree.DeleteSelectedRungsCommandExecute();
            Assert.Equal(new[] { rungs[1] }, pou.Rungs);

            // pou is the second POU, selected after the second add; the first is toggled into the
            // selection and then echoed.
            var first = this._workspace.GetPouController(Program.MastPous[0].Id);
            this._workspace.ToggleSelectionOnPou(first);
            this._workspace.SelectedPouController = first;
            Assert.Equal(new[] { pou, first }, this._workspace.SelectedPouControllers);
            // Setting the selection to a controller other than the one just toggled collapses it
            // back to that single POU.
            this._workspace.SelectedPouController = pou;
            Assert.Equal(new[] { pou }, this._workspace.SelectedPouControllers);
        }

        [Fact]
        public void AShiftClickOntoASelectedRungOrPouTellsTheTreeOfTheRangeAddedBeforeIt()
        {
            this._tree.AddPou();
            this._tree.AddPou();
            var pou = (IlLadderController)this._workspace.SelectedPouController;
            this._tree.AddRung();
            this._tree.AddRung();
            var rungs = pou.Rungs.ToList();
            pou.SelectedRung = rungs[0];
            // Rungs 0 and 2 are selected before the Shift+click.
            pou.ToggleSelectionOnRung(rungs[2]);
            var changes = 0;

            // The Shift+click adds the range unseen, then selects the one clicked.
            pou.SelectedRungs.Add(rungs[1]);
            // Subscribing after the direct add leaves it uncounted, so changes counts only what
            // SelectRung raises.
            pou.SelectedRungs.CollectionChanged += (s, e) => changes++;
            pou.SelectRung(rungs[0], false, true);
            // Clicking the already selected rungs[0] raises exactly one change and moves it to the
            // end of the selection.
            Assert.Equal(1, changes);
            Assert.Equal(new[] { rungs[2], rungs[1], rungs[0] }, pou.SelectedRungs);

            var first = this._workspace.GetPouController(Program.MastPous[0].Id);
            this._workspace.ToggleSelectionOnPou(first);
            this._workspace.SelectedPouControllers.CollectionChanged += (s, e) => changes++;
            // With first toggled in beside pou, selecting pou with true raises one more change, 2
            // in all, and moves pou after first.
            this._workspace.SelectPou(pou, true);
            Assert.Equal(2, changes);
            Assert.Equal(new[] { first, pou }, this._workspace.SelectedPouControllers);
        }

        [Fact]
        public void CopiedPousArePastedAsNewFreePous()
        {
            this._tree.AddFreePou();
            // The source gets a name, so the copy's empty name shows that the name is not carried
            // over.
            Program.FreePous[0].Name = "Alarm";
            this._tree.CopyPous();

            Assert.True(this._tree.CanPastePous);
            // The paste makes a second free POU with its own Id and Number.
            this._tree.PasteToFree();

            Assert.Equal(2, Program.FreePous.Count);
            Assert.NotEqual(Program.FreePous[0].Id, Program.FreePous[1].Id);
            Assert.NotEqual(Program.FreePous[0].Number, Program.FreePous[1].Number);
            Assert.Equal(string.Empty, Program.FreePous[1].Name);
        }

        [Fact]
        public void ASubroutineThatAnEventCallsIsNotDeleted()
        {
            var input = new DiscretInput { Address = "%I0.2" };
            // The address assigned below is one of the CPU's digital inputs, added here.
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs.Add(input);
            this._tree.AddFreePou();
            // The view answers the free POU question with the one just added.
            this._view.Choice = Program.FreePous[0];

            this._tree.AssignFreePou("%I0.2");
            // Assignment writes "SR0" into the input and creates one event POU.
            Assert.Equal("SR0", input.SubroutineNumber);
            Assert.Single(Program.EventPous);

            // The controller is looked up by the event POU entity rather than by its Id.
            this._workspace.SelectedPouController = this._workspace.GetPouController(Program.EventPous[0]);
            this._tree.DeleteSelectedPousCommandExecute();

            // The delete is refused: the linked input's address goes to the view and the event POU
            // remains.
            Assert.Equal(new[] { "%I0.2" }, this._view.DeletionErrors);
            Assert.Single(Program.EventPous);
        }

        [Fact]
        public void UnassigningAnEventPouMakesItFreeAndFreesItsInput()
        {
            var input = new DiscretInput { Address = "%I0.3" };
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs.Add(input);
            this._tree.AddFreePou();
            this._view.Choice = Program.FreePous[0];
            this._tree.AssignFreePou("%I0.3");

            // Unassigning removes the event POU, leaves one free POU and clears the input's
            // subroutine number to empty.
            this._tree.Unassign(Program.EventPous[0]);

            Assert.Empty(Program.EventPous);
            Assert.Single(Program.FreePous);
            Assert.Equal(string.Empty, input.SubroutineNumber);
        }

        [Fact]
        public void WatchListsNeedAFreeName()
        {
            this._tree.AddWatchList();
            this._tree.AddWatchList();
            var second = Program.WatchLists[1];

            // Both renames are refused. The name stays WatchList2, and each refusal adds one
            // message to the cleared report.
            second.Name = string.Empty;
            second.Name = "WATCHLIST1";

            Assert.Equal("WatchList2", second.Name);
            Assert.Equal(2, this._report.Messages.Count);
        }

        [Fact]
        public void TheObjectsOfTheSelectedRungsGoOnceToTheSelectedWatchList()
        {
            this._tree.AddWatchList();
            var lists = this._workspace.WatchListController;
            lists.SelectedWatchList = lists.GetWatchListViewModel(Program.WatchLists[0].Id);
            // %M12 is in the list before the rung's objects are added.
            lists.SelectedWatchList.AddObject("%M12");
            this._tree.AddPou();
            var pou = (IlLadderController)this._workspace.SelectedPouController;
            pou.Pou.RungEntities[0].IlCode = "LD %I0.1\nAND %M12\nST %Q0.0\nLD %I0.1";
            pou.SelectedRung = pou.Rungs[0];

            // The rung reads %I0.1 twice and %M12 again. Only %I0.1 and %Q0.0 are appended after
            // the existing %M12, in order of first appearance.
            this._tree.AddRungObjectsToWatchList();

            Assert.Equal(new[] { "%M12", "%I0.1", "%Q0.0" }, Program.WatchLists[0].Objects);
            // The list's view model shows the same expressions in the same order as the entity.
            Assert.Equal(Program.WatchLists[0].Objects, lists.GetWatchListViewModel(Program.WatchLists[0].Id).WatchedObjects.Select(o => o.Expression));
        }

        [Fact]
        public void UndoWaitsWhileANameIsEdited()
        {
            var editor = new Editor();
            // Registering the editor lets the undo service receive its edit-mode events.
            this._undoRedo.Register(editor);
            this._tree.AddPou();

            // While a POU name is being edited, Undo leaves the added POU in place; once editing
            // ends, the same Undo removes it.
            editor.Edit(true);
            this._undoRedo.Undo();
            Assert.Single(Program.MastPous);

            editor.Edit(false);
            this._undoRedo.Undo();
            Assert.Empty(Program.MastPous);
        }

        /// <summary>
        /// Raises the edition-mode event with the POU-name reason on demand, letting a test open
        /// and close a name edit without a text box.
        /// </summary>
        private class Editor : ITextBoxEditionMode
        {
            public event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;

            public void Edit(bool editing)
            {
                TextBoxEditionChanging(this, new TextBoxEditionModeEventArgs(editing, SuspendReason.Name_Pou));
            }
        }
    }
}
