/*
 * Builds and maintains the POU controllers for the current project's program. On each load it
 * makes one controller per master-task POU and then one per subroutine, in that order, and listens
 * to the project's POU collections to keep the list aligned. Edits to POUs, rungs and event or
 * periodic links are passed to the undo/redo service as pairs of do and undo actions that change
 * the project's collections. The collection handlers then create, release or reorder controllers.
 * Renames are caught from PropertyChanged and checked with NameRules, with the _reverting flag
 * keeping a revert from being checked again. Selection is a list of selected controllers plus one
 * current controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ReservedWordsChecker;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The program of the current project as the workspace edits it. It keeps a controller per POU in
    /// step with the project's POU lists, records every edit for undo, and refuses (reports and
    /// reverts) a POU, rung or watch list name that breaks the name rules.
    /// </summary>
    public partial class ProgramWorkspaceController : BaseController<IProgramWorkspaceView>, IProgramWorkspaceController
    {
        /// <summary>
        /// Shared with every controller made in NewController, so POU-level and controller-level
        /// edits go into one history.
        /// </summary>
        private readonly IUndoRedoService _undoRedo;
        /// <summary>
        /// Last accepted name per rung Id. A rung's PropertyChanged carries no old name, so this is
        /// what a refused rename goes back to.
        /// </summary>
        private readonly Dictionary<Guid, string> _rungNames = new Dictionary<Guid, string>();
        /// <summary>
        /// Last accepted name per watch list Id, kept for the same reason as _rungNames.
        /// </summary>
        private readonly Dictionary<Guid, string> _watchListNames = new Dictionary<Guid, string>();
        /// <summary>
        /// The current project's software configuration. Load replaces it and moves every
        /// collection subscription onto the new one.
        /// </summary>
        private SoftwareConfiguration _configuration;
        private PouController _selectedPouController;
        /// <summary>
        /// True while Refuse runs a revert. The name handlers return early so the reverted name is
        /// neither checked nor recorded.
        /// </summary>
        private bool _reverting;

        /// <summary>The controllers of the POUs of the program.</summary>
        protected readonly ObservableCollection<PouController> _pouControllers;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramWorkspaceController"/> class on the undo/redo service of the service locator.
        /// </summary>
        public ProgramWorkspaceController()
            : this(ServiceLocator.Current.GetInstance<IUndoRedoService>())
        {
        }

        public ProgramWorkspaceController(IUndoRedoService undoRedo)
        {
            // The collections and the watch list controller must exist before Load runs, because
            // Load clears them and resets the selected watch list.
            this._undoRedo = undoRedo;
            this._pouControllers = new ObservableCollection<PouController>();
            this.SelectedPouControllers = new ObservableCollection<PouController>();
            this.WatchListController = new WatchListController();
            // When the context switches to another project, Load drops every controller and the
            // undo history and rebuilds from the new configuration.
            SoMachineBasicContext.Instance.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "CurrentProject")
                {
                    this.Load();
                }
            };
            this.Load();
            SoMachineBasicContext.Instance.ApplicationContext.PropertyChanged += this.OnApplicationContextChanged;
        }

        #region Properties

        public ObservableCollection<PouController> PouControllers
        {
            get { return this._pouControllers; }
        }

        public ObservableCollection<PouController> SelectedPouControllers { get; private set; }

        public WatchListController WatchListController { get; private set; }

        // Setting another POU makes it the only selected POU, setting the selected one again (as the program tree
        // answers its change) keeps the others selected.
        public PouController SelectedPouController
        {
            get { return this._selectedPouController; }
            // Setting the current POU again (value equals the field) keeps the multi-selection. A
            // different value, or null, clears it first. Null clears everything, because
            // keepSelection is false for null.
            set { this.SelectPou(value, value != null && value == this._selectedPouController); }
        }

        #endregion

        #region Controllers and selection

        /// <summary>
        /// Looks at the top-level controllers first, then at the step and transition controllers
        /// inside each Grafcet controller. Returns null when no POU has the Id.
        /// </summary>
        public PouController GetPouController(Guid pouId)
        {
            return this.PouControllers.FirstOrDefault(c => c.Pou.Id == pouId)
                ?? this.PouControllers.OfType<GrafcetController>().SelectMany(g => g.GrafcetElementControllers).FirstOrDefault(c => c.Pou.Id == pouId);
        }

        public IlLadderController GetPouController(IlLadderPou pou)
        {
            // Returns null when the Id belongs to a controller of another type, because of the
            // as-cast.
            return pou == null ? null : this.GetPouController(pou.Id) as IlLadderController;
        }

        public GrafcetController GetPouController(GrafcetPou pou)
        {
            return pou == null ? null : this.GetPouController(pou.Id) as GrafcetController;
        }

        public RungController GetSelectedRungController()
        {
            var ilLadder = this._selectedPouController as IlLadderController;
            return ilLadder == null ? null : ilLadder.SelectedRung;
        }

        /// <summary>
        /// Example: selected [A, B] with B current, then SelectPou(A, true). A is already in the
        /// list and is not current, so it moves to the end, giving [B, A], and A becomes current.
        /// The change event fires only when the current controller actually changes.
        /// </summary>
        public void SelectPou(PouController pouController, bool keepSelection)
        {
            if (!keepSelection)
            {
                this.SelectedPouControllers.Clear();
            }

            if (pouController != null && !this.SelectedPouControllers.Contains(pouController))
            {
                this.SelectedPouControllers.Add(pouController);
            }
            else if (pouController != null && pouController != this._selectedPouController)
            {
                // A POU already selected that becomes the selected one goes last, which tells the tree of a range added before it.
                this.SelectedPouControllers.Move(this.SelectedPouControllers.IndexOf(pouController), this.SelectedPouControllers.Count - 1);
            }

            if (this._selectedPouController != pouController)
            {
                this._selectedPouController = pouController;
                this.RaisePropertyChanged("SelectedPouController");
            }
        }

        /// <summary>
        /// Removing the only selected POU is ignored, so at least one stays selected. If the
        /// current POU is removed, the last one left in the list becomes current, keeping the rest
        /// selected.
        /// </summary>
        public void ToggleSelectionOnPou(PouController pouController)
        {
            if (this.SelectedPouControllers.Contains(pouController))
            {
                if (this.SelectedPouControllers.Count > 1)
                {
                    this.SelectedPouControllers.Remove(pouController);
                    if (this._selectedPouController == pouController)
                    {
                        this.SelectPou(this.SelectedPouControllers.Last(), true);
                    }
                }
            }
            else
            {
                this.SelectPou(pouController, true);
            }
        }

        #endregion

        #region POU edits

        public void AddNewMastPou(int index)
        {
            // A new master-task POU starts with one rung in the language NewPouLanguage returns.
            var pou = new IlLadderPou();
            pou.RungEntities.Add(new RungEntity { Language = this.NewPouLanguage() });
            this.InsertPou(this._configuration.MastPous, pou, index);
        }

        public void AddNewGrafcetPou(int index)
        {
            // A new Grafcet POU is a closed loop. It has an initial step 0 whose one transition
            // leads from the step back to the same step. The transition's rung comes from
            // GrafcetController.NewTransitionRung.
            var pou = new GrafcetPou();
            var stepPou = new GrafcetStepPou { StepNumber = 0 };
            stepPou.RungEntities.Add(new RungEntity());
            var transitionPou = new GrafcetStepPou { StepNumber = 0, IsTransition = true };
            transitionPou.RungEntities.Add(GrafcetController.NewTransitionRung());
            var step = new GrafcetNodeStep(stepPou) { IsInitialStep = true };
            var transition = new GrafcetTransition(transitionPou) { From = step, To = step };
            step.From = transition;
            step.To = transition;
            pou.Elements.Add(step);
            pou.Elements.Add(transition);
            this.InsertPou(this._configuration.MastPous, pou, index);
        }

        public void AddNewFreePou(int index)
        {
            // Takes the lowest subroutine number not yet used, so numbers stay distinct across all
            // subroutines.
            var pou = new FreePou { Number = this.FreeSubroutineNumber() };
            pou.RungEntities.Add(new RungEntity { Language = this.NewPouLanguage() });
            this.InsertPou(this._configuration.FreePous, pou, index);
        }

        public void PastePousToMast(int index)
        {
            foreach (var pou in ClipboardPous())
            {
                // Grafcet POUs and POUs that are not subroutines are cloned. A subroutine becomes
                // a plain IlLadderPou carrying its name and cloned rungs, so it stops being a
                // subroutine in the master task.
                var copy = pou is GrafcetPou || !(pou is Subroutine) ? pou.Clone() : Convert<IlLadderPou>((IlLadderPou)pou);
                this.FreeName(copy);
                // A negative index appends each POU. Otherwise index++ keeps clipboard order:
                // index 2 with three POUs places them at 2, 3 and 4.
                this.InsertPou(this._configuration.MastPous, copy, index < 0 ? -1 : index++);
            }
        }

        public void PastePousToFree(int index)
        {
            // Only POUs that are IlLadderPou are taken. Each gets a new free subroutine number and
            // cloned rungs.
            foreach (var pou in ClipboardPous().OfType<IlLadderPou>())
            {
                var copy = Convert<FreePou>(pou);
                copy.Number = this.FreeSubroutineNumber();
                this.FreeName(copy);
                this.InsertPou(this._configuration.FreePous, copy, index < 0 ? -1 : index++);
            }
        }

        public void PastePousToEvent(string eventAddress, int index)
        {
            // Only the first IlLadderPou on the clipboard is used, because an event calls one
            // subroutine.
            var pou = ClipboardPous().OfType<IlLadderPou>().FirstOrDefault();
            if (pou == null)
            {
                return;
            }

            var copy = Convert<FreePou>(pou);
            copy.Number = this.FreeSubroutineNumber();
            this.FreeName(copy);
            // The copy first enters the free subroutines at the end. AssignSubroutine then finds
            // it there and turns it into the event's POU.
            this.InsertPou(this._configuration.FreePous, copy, -1);
            this.AssignSubroutine(copy, eventAddress);
        }

        public void DeletePous(IEnumerable<PouController> pouControllers)
        {
            // ToList takes a snapshot first. Each removal runs OnPousChanged, which changes the
            // controller and selection collections the caller may have passed in.
            foreach (var pou in pouControllers.Select(c => c.Pou).ToList())
            {
                var list = this.ListOf(pou);
                // The index is read at the moment of removal, so undo puts the POU back exactly
                // where it was in its own list.
                var index = list.IndexOf(pou);
                this._undoRedo.Do(() => list.Remove(pou), () => list.Insert(index, pou));
            }
        }

        public void MovePous(IEnumerable<PouController> pouControllers, int delta)
        {
            var pous = pouControllers.Select(c => c.Pou).ToList();
            // The list is taken from the first POU, so all moved POUs are expected to come from
            // that same list.
            var list = this.ListOf(pous.First());
            // The POU nearest the direction of travel goes first, so each one moves into a slot
            // already freed. Example: POUs at 2 and 3 moved by -1 go 2→1 and then 3→2, keeping
            // their relative order.
            var ordered = delta < 0 ? pous.OrderBy(list.IndexOf) : pous.OrderByDescending(list.IndexOf);
            foreach (var pou in ordered.ToList())
            {
                var from = list.IndexOf(pou);
                var to = from + delta;
                this._undoRedo.Do(() => this.Move(list, from, to), () => this.Move(list, to, from));
            }
        }

        #endregion

        #region Rung edits

        public void AddNewRung(IlLadderController pouController, int index)
        {
            var rung = new RungEntity();
            var rungs = pouController.Pou.RungEntities;
            // A negative index appends the rung at the end.
            var at = index < 0 ? rungs.Count : index;
            this._undoRedo.Do(() => rungs.Insert(at, rung), () => rungs.Remove(rung));
            // The rung controller is looked up after the insert has run, so the new rung becomes
            // the selected rung.
            pouController.SelectedRung = pouController.GetRungController(rung.Id);
        }

        public void DeleteRungs(IlLadderController pouController, IEnumerable<RungController> rungs)
        {
            var list = pouController.Pou.RungEntities;
            // Deleting from the highest index down keeps the indexes of the rungs still to be
            // deleted valid. Each rung records the index it had when it was removed.
            foreach (var rung in rungs.Select(r => r.Entity).OrderByDescending(list.IndexOf).ToList())
            {
                var index = list.IndexOf(rung);
                this._undoRedo.Do(() => list.Remove(rung), () => list.Insert(index, rung));
            }
        }

        public void PasteRungs(IlLadderController pouController, int index)
        {
            var data = ClipboardHelper<object>.GetClipboardData();
            // The clipboard may hold one rung or a list of rungs. Anything else pastes nothing.
            var rungs = data is RungEntity ? new List<RungEntity> { (RungEntity)data } : (data as List<RungEntity> ?? new List<RungEntity>());
            var list = pouController.Pou.RungEntities;
            var at = index < 0 ? list.Count : index;
            // Clones are inserted, so pasting the same clipboard twice gives distinct rungs.
            foreach (var rung in rungs.Select(r => r.Clone()))
            {
                // Copying at++ into a new local gives each undo lambda its own slot. Index 3 with
                // two rungs inserts at 3 and then at 4.
                var position = at++;
                this._undoRedo.Do(() => list.Insert(position, rung), () => list.Remove(rung));
            }
        }

        public void MoveRungs(IlLadderController pouController, IEnumerable<RungController> rungs, int delta)
        {
            var list = pouController.Pou.RungEntities;
            var entities = rungs.Select(r => r.Entity);
            // Rungs are ordered as in MovePous so that a multi-rung move keeps the rungs' relative
            // order.
            var ordered = delta < 0 ? entities.OrderBy(list.IndexOf) : entities.OrderByDescending(list.IndexOf);
            foreach (var rung in ordered.ToList())
            {
                var from = list.IndexOf(rung);
                var to = from + delta;
                this._undoRedo.Do(() => list.Move(from, to), () => list.Move(to, from));
            }
        }

        #endregion

        #region Subroutine assignment

        public void AssignSubroutine(Subroutine subroutine, string eventAddress)
        {
            // A null event address means the periodic task. The subroutine becomes the periodic
            // POU, and any periodic POU already there is turned back into a free subroutine.
            if (eventAddress == null)
            {
                var current = this._configuration.PeriodicPous.FirstOrDefault();
                var periodic = Convert<PeriodicPou>(subroutine);
                this._undoRedo.Do(
                    () => { this.Replace(subroutine, periodic); if (current != null) { this.Replace(current, Convert<FreePou>(current)); } },
                    () => { this.Replace(periodic, subroutine); if (current != null) { this.Replace(FindByNumber(this._configuration.FreePous, current.Number), current); } });
                return;
            }

            var link = EventLink(eventAddress);
            if (link == null)
            {
                return;
            }

            // The link reads the subroutine name the event calls now. Undo writes that name back.
            var oldName = link.Item1();
            var linked = SubroutineHelper.FindSubroutineByName(oldName, this._configuration);
            var eventPou = Convert<EventPou>(subroutine);
            this._undoRedo.Do(
                () =>
                {
                    // A subroutine already linked to this event loses its event role and becomes
                    // free. If the linked subroutine is not an EventPou, it is left where it is.
                    if (linked is EventPou)
                    {
                        this.Replace(linked, Convert<FreePou>(linked));
                    }

                    this.Replace(subroutine, eventPou);
                    // The event is pointed at the new EventPou by that POU's LinkName.
                    link.Item2(eventPou.LinkName);
                },
                () =>
                {
                    this.Replace(eventPou, subroutine);
                    if (linked is EventPou)
                    {
                        this.Replace(FindByNumber(this._configuration.FreePous, linked.Number), linked);
                    }

                    link.Item2(oldName);
                });
        }

        public void UnassignSubroutine(Subroutine subroutine)
        {
            var free = Convert<FreePou>(subroutine);
            // The inputs and thresholds that call this subroutine are collected before the change.
            // Undo then relinks exactly those objects, even after the subroutine's controller was
            // replaced.
            var links = SubroutineHelper.Devices().SelectMany(d => d.DigitalInputs).Where(i => i.SubroutineNumber == subroutine.LinkName).ToList();
            var thresholds = SubroutineHelper.Devices().SelectMany(d => d.HighSpeedCounters).SelectMany(c => c.Thresholds).Where(t => t.SubroutineNumber == subroutine.LinkName).ToList();
            this._undoRedo.Do(
                () =>
                {
                    this.Replace(subroutine, free);
                    // An empty SubroutineNumber leaves each of those inputs and thresholds calling
                    // no subroutine.
                    links.ForEach(i => i.SubroutineNumber = string.Empty);
                    thresholds.ForEach(t => t.SubroutineNumber = string.Empty);
                },
                () =>
                {
                    this.Replace(free, subroutine);
                    links.ForEach(i => i.SubroutineNumber = subroutine.LinkName);
                    thresholds.ForEach(t => t.SubroutineNumber = subroutine.LinkName);
                });
        }

        /// <summary>
        /// Gets the reader and the writer of the subroutine name an event calls, null for an unknown address.
        /// </summary>
        public static Tuple<Func<string>, Action<string>> EventLink(string eventAddress)
        {
            // Within each device, digital inputs are matched before high-speed counter thresholds.
            // The first device with a match wins.
            foreach (var device in SubroutineHelper.Devices())
            {
                var input = device.DigitalInputs.FirstOrDefault(i => i.Address == eventAddress);
                if (input != null)
                {
                    // The returned lambdas capture the found input, so a later read or write goes
                    // to that same object.
                    return Tuple.Create<Func<string>, Action<string>>(() => input.SubroutineNumber, n => input.SubroutineNumber = n);
                }

                foreach (var counter in device.HighSpeedCounters)
                {
                    // A threshold's address is its counter's address plus ".TH" plus the threshold
                    // index. For example, counter address X and index 2 give "X.TH2".
                    var threshold = counter.Thresholds.FirstOrDefault(t => counter.Address + ".TH" + t.Index == eventAddress);
                    if (threshold != null)
                    {
                        return Tuple.Create<Func<string>, Action<string>>(() => threshold.SubroutineNumber, n => threshold.SubroutineNumber = n);
                    }
                }
            }

            return null;
        }

        #endregion

        #region Private methods

        private static IEnumerable<ProgramOrganizationUnits> ClipboardPous()
        {
            var data = ClipboardHelper<object>.GetClipboardData();
            var single = data as ProgramOrganizationUnits;
            if (single != null)
            {
                // A single POU on the clipboard is treated as a one-item list.
                return new[] { single };
            }

            var list = data as IEnumerable;
            // Items in a list that are not POUs are dropped. ToList takes a snapshot of the
            // clipboard content.
            return list == null ? Enumerable.Empty<ProgramOrganizationUnits>() : list.OfType<ProgramOrganizationUnits>().ToList();
        }

        private static T Convert<T>(IlLadderPou source) where T : IlLadderPou, new()
        {
            // The copy carries only the name, the subroutine number (when both types are
            // subroutines) and clones of the rungs. No other property of the source is copied.
            var copy = new T { Name = source.Name };
            var subroutine = copy as Subroutine;
            if (subroutine != null && source is Subroutine)
            {
                subroutine.Number = ((Subroutine)source).Number;
            }

            foreach (var rung in source.RungEntities)
            {
                copy.RungEntities.Add(rung.Clone());
            }

            return copy;
        }

        private static Subroutine FindByNumber(IEnumerable<Subroutine> subroutines, int number)
        {
            // Returns null when no subroutine has the number.
            return subroutines.FirstOrDefault(s => s.Number == number);
        }

        private void Move(IList list, int from, int to)
        {
            // IList has no Move, so the call is routed to the observable collection it refers to.
            // That raises a Move event for OnPousChanged. Any other list is left as it is.
            if (list == this._configuration.MastPous)
            {
                this._configuration.MastPous.Move(from, to);
            }
            else if (list == this._configuration.FreePous)
            {
                this._configuration.FreePous.Move(from, to);
            }
        }

        private IList ListOf(ProgramOrganizationUnits pou)
        {
            // Any POU that is not a free, periodic or event subroutine, including a Grafcet POU,
            // belongs to the master task.
            if (pou is FreePou)
            {
                return this._configuration.FreePous;
            }

            if (pou is PeriodicPou)
            {
                return this._configuration.PeriodicPous;
            }

            if (pou is EventPou)
            {
                return this._configuration.EventPous;
            }

            return this._configuration.MastPous;
        }

        private void Replace(Subroutine oldPou, Subroutine newPou)
        {
            // A null old POU does nothing, which covers a periodic task with no POU assigned.
            if (oldPou == null)
            {
                return;
            }

            this.ListOf(oldPou).Remove(oldPou);
            // The new POU is added at the end of its list, so swapping a subroutine's kind does
            // not keep its place.
            this.ListOf(newPou).Add(newPou);
        }

        private void InsertPou<T>(ObservableCollection<T> list, T pou, int index) where T : ProgramOrganizationUnits
        {
            // An index below zero or beyond the end appends. For example, index 9 on a 4-item list
            // inserts at 4.
            var at = index < 0 || index > list.Count ? list.Count : index;
            this._undoRedo.Do(() => list.Insert(at, pou), () => list.Remove(pou));
            // The insert has already gone through OnPousChanged, which built the controller, so
            // the new POU can be found and becomes the only selection.
            this.SelectedPouController = this.GetPouController(pou.Id);
        }

        private int FreeSubroutineNumber()
        {
            // Finds the lowest unused number that is zero or more. With numbers {0, 1, 3} in use,
            // it returns 2.
            var used = new HashSet<int>(SubroutineHelper.AllSubroutines(this._configuration).Select(s => s.Number));
            var number = 0;
            while (used.Contains(number))
            {
                number++;
            }

            return number;
        }

        private IEnumerable<ProgramOrganizationUnits> AllPous()
        {
            // Master-task POUs come first, then the subroutines. PouControllers is built in the
            // same order, which OnPousChanged relies on.
            return this._configuration.MastPous.Concat(SubroutineHelper.AllSubroutines(this._configuration));
        }

        private void FreeName(ProgramOrganizationUnits pou)
        {
            // NameRules.Check returns null for an allowed name and a message otherwise. A pasted
            // POU whose name is refused, for example because it already exists, is left with an
            // empty name.
            if (NameRules.Check(pou.Name, this.AllPous().Select(p => p.Name)) != null)
            {
                pou.Name = string.Empty;
            }
        }

        private void Load()
        {
            // Unsubscribes from the previous project's collections, so its later changes no longer
            // reach this controller.
            if (this._configuration != null)
            {
                this.Attach(false);
            }

            this.SelectPou(null, false);
            foreach (var controller in this.PouControllers)
            {
                this.Release(controller);
            }

            this.PouControllers.Clear();
            this.WatchListController.SelectedWatchList = null;
            // The history refers to the previous project's objects, so it is cleared along with
            // the controllers.
            this._undoRedo.Clear();
            this._configuration = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration;
            this.Attach(true);
            // Master-task indexes are set before controllers are built. The POU's PropertyChanged
            // is hooked only in NewController, so this renumbering is not seen as an edit.
            this.RenumberMastPous();
            foreach (var pou in this.AllPous())
            {
                this.PouControllers.Add(this.NewController(pou));
            }

            foreach (var watchList in this._configuration.WatchLists)
            {
                this.WatchName(watchList, true);
            }
        }

        private void Attach(bool attach)
        {
            var lists = new INotifyCollectionChanged[] { this._configuration.MastPous, this._configuration.PeriodicPous, this._configuration.EventPous, this._configuration.FreePous };
            foreach (var list in lists)
            {
                if (attach)
                {
                    list.CollectionChanged += this.OnPousChanged;
                }
                else
                {
                    list.CollectionChanged -= this.OnPousChanged;
                }
            }

            if (attach)
            {
                this._configuration.WatchLists.CollectionChanged += this.OnWatchListsChanged;
            }
            else
            {
                this._configuration.WatchLists.CollectionChanged -= this.OnWatchListsChanged;
            }
        }

        /// <summary>
        /// The language of a new POU's rung, as the view answers (the rung's own without a view). A rung
        /// is edited in ladder or IL only: a text answer (ST) gives IL, a diagram (FBD) ladder.
        /// </summary>
        private LanguageType NewPouLanguage()
        {
            // Without an attached view, the language a new RungEntity starts with is used as the
            // answer.
            var answer = this.AttachedView != null ? this.AttachedView.AskPouLanguage() : new RungEntity().Language;
            return answer == LanguageType.ST ? LanguageType.Il : RungController.Languages.Contains(answer) ? answer : LanguageType.Ladder;
        }

        private PouController NewController(ProgramOrganizationUnits pou)
        {
            PouController controller;
            var grafcet = pou as GrafcetPou;
            if (grafcet != null)
            {
                controller = new GrafcetController(grafcet) { UndoRedo = this._undoRedo };
            }
            else
            {
                // Every POU that is not a Grafcet POU is cast to IlLadderPou. Its rung names are
                // recorded and its rung list is watched, so rung renames can be checked.
                var ilLadder = new IlLadderController((IlLadderPou)pou) { UndoRedo = this._undoRedo };
                foreach (var rung in ilLadder.Pou.RungEntities)
                {
                    this.WatchRungName(rung, true);
                }

                ilLadder.Pou.RungEntities.CollectionChanged += this.OnRungEntitiesChanged;
                controller = ilLadder;
            }

            // Every POU, Grafcet or not, is watched for renames.
            pou.PropertyChanged += this.OnPouPropertyChanged;
            return controller;
        }

        private void Release(PouController controller)
        {
            // Undoes the subscriptions NewController made, then lets the controller release
            // itself.
            controller.Pou.PropertyChanged -= this.OnPouPropertyChanged;
            var ilLadder = controller as IlLadderController;
            if (ilLadder != null)
            {
                ilLadder.Pou.RungEntities.CollectionChanged -= this.OnRungEntitiesChanged;
            }

            controller.Release();
        }

        private void OnPousChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The master-task POUs fill the first PouControllers positions, so a master-task list
            // index is also the controller index.
            var isMast = sender == this._configuration.MastPous;
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                var moved = this.PouControllers.First(c => c.Pou == e.OldItems[0]);
                var from = this.PouControllers.IndexOf(moved);
                if (isMast)
                {
                    this.RenumberMastPous();
                    this.PouControllers.Move(e.OldStartingIndex, e.NewStartingIndex);
                }
                else
                {
                    // The subroutines follow the master task's POUs: the move only tells that their order changed.
                    var to = Math.Max(this._configuration.MastPous.Count, Math.Min(this.PouControllers.Count - 1, from + e.NewStartingIndex - e.OldStartingIndex));
                    this.PouControllers.Move(from, to);
                }

                return;
            }

            if (e.OldItems != null)
            {
                // Each removed POU's controller leaves the selection. If it was current, the
                // current POU becomes null while the others stay selected. It is then released and
                // removed.
                foreach (ProgramOrganizationUnits pou in e.OldItems)
                {
                    var controller = this.PouControllers.First(c => c.Pou == pou);
                    this.SelectedPouControllers.Remove(controller);
                    if (this._selectedPouController == controller)
                    {
                        this.SelectPou(null, true);
                    }

                    this.Release(controller);
                    this.PouControllers.Remove(controller);
                }
            }

            if (isMast)
            {
                // Indexes are renumbered after removals and before insertions, so master-task POUs
                // stay numbered 1 to n.
                this.RenumberMastPous();
            }

            if (e.NewItems != null)
            {
                var index = e.NewStartingIndex;
                foreach (ProgramOrganizationUnits pou in e.NewItems)
                {
                    var controller = this.NewController(pou);
                    if (isMast)
                    {
                        // New master-task controllers go to the list's own index. New subroutine
                        // controllers are appended after all others.
                        this.PouControllers.Insert(index++, controller);
                    }
                    else
                    {
                        this.PouControllers.Add(controller);
                    }
                }
            }
        }

        private void RenumberMastPous()
        {
            for (int i = 0; i < this._configuration.MastPous.Count; i++)
            {
                // Indexes are 1-based: the first master-task POU gets 1.
                this._configuration.MastPous[i].PouIndex = i + 1;
            }
        }

        private void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var pou = (ProgramOrganizationUnits)sender;
            if (e.PropertyName != "Name" || this._reverting)
            {
                return;
            }

            // The old name comes from the POU's PreviousName property. The comparison names
            // include the Grafcet step and transition POUs, which AllPous does not contain.
            var oldName = pou.PreviousName;
            var newName = pou.Name;
            var others = this.AllPous().Concat(this.PouControllers.OfType<GrafcetController>().SelectMany(g => g.GrafcetElementControllers).Select(c => c.Pou)).Where(p => p != pou).Select(p => p.Name);
            this.CheckName(newName, others, () => pou.Name = oldName, () => pou.Name = newName);
        }

        private void OnRungEntitiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (RungEntity rung in e.OldItems)
                {
                    this.WatchRungName(rung, false);
                }
            }

            if (e.NewItems != null)
            {
                foreach (RungEntity rung in e.NewItems)
                {
                    this.WatchRungName(rung, true);
                }
            }
        }

        private void WatchRungName(RungEntity rung, bool watch)
        {
            if (watch)
            {
                // The rung's current name becomes the name a refused rename goes back to.
                this._rungNames[rung.Id] = rung.Name;
                rung.PropertyChanged += this.OnRungPropertyChanged;
            }
            else
            {
                // Only the event is removed. The rung's stored name stays in _rungNames.
                rung.PropertyChanged -= this.OnRungPropertyChanged;
            }
        }

        private void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var rung = (RungEntity)sender;
            if (e.PropertyName != "Name" || this._reverting)
            {
                return;
            }

            var oldName = this._rungNames[rung.Id];
            var newName = rung.Name;
            // The stored name moves forward before the check and is set back to the old one if the
            // check refuses.
            this._rungNames[rung.Id] = newName;
            // Rungs are checked against no other names, so two rungs may share a name. Only the
            // rules for a single name apply.
            if (!this.CheckName(newName, Enumerable.Empty<string>(), () => rung.Name = oldName, () => rung.Name = newName))
            {
                this._rungNames[rung.Id] = oldName;
            }
        }

        private void OnWatchListsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (WatchListEntity watchList in e.OldItems)
                {
                    this.WatchName(watchList, false);
                }
            }

            if (e.NewItems != null)
            {
                foreach (WatchListEntity watchList in e.NewItems)
                {
                    this.WatchName(watchList, true);
                }
            }
        }

        private void WatchName(WatchListEntity watchList, bool watch)
        {
            if (watch)
            {
                // A newly watched list's current name is taken as its accepted name, so a rename
                // refused later reverts to it.
                this._watchListNames[watchList.Id] = watchList.Name;
                watchList.PropertyChanged += this.OnWatchListPropertyChanged;
            }
            else
            {
                watchList.PropertyChanged -= this.OnWatchListPropertyChanged;
            }
        }

        private void OnWatchListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var watchList = (WatchListEntity)sender;
            if (e.PropertyName != "Name" || this._reverting)
            {
                return;
            }

            var oldName = this._watchListNames[watchList.Id];
            var newName = watchList.Name;
            var others = this._configuration.WatchLists.Where(w => w != watchList).Select(w => w.Name);
            // An empty or null name is refused here before NameRules is asked. Other watch lists'
            // names count as taken.
            var refusal = string.IsNullOrEmpty(newName) ? "A watch list needs a name." : NameRules.Check(newName, others);
            if (refusal == null)
            {
                this._watchListNames[watchList.Id] = newName;
                this._undoRedo.Record(() => watchList.Name = newName, () => watchList.Name = oldName);
            }
            else
            {
                this.Refuse(refusal, () => watchList.Name = oldName);
            }
        }

        /// <summary>
        /// Keeps a new name that the rules allow, recording it for undo; reverts and reports one they refuse.
        /// </summary>
        private bool CheckName(string newName, IEnumerable<string> otherNames, Action revert, Action apply)
        {
            var refusal = NameRules.Check(newName, otherNames);
            if (refusal == null)
            {
                // The rename has already happened when this runs, so it is passed to Record rather
                // than done again.
                this._undoRedo.Record(apply, revert);
                return true;
            }

            this.Refuse(refusal, revert);
            return false;
        }

        private void Refuse(string refusal, Action revert)
        {
            // The flag is set while the revert runs, so the resulting PropertyChanged is ignored.
            // The finally block clears the flag even if the revert throws.
            this._reverting = true;
            try
            {
                revert();
            }
            finally
            {
                this._reverting = false;
            }

            // The refusal is shown only with an attached view. Without a view, the name is still
            // reverted, but nothing is reported.
            if (this.AttachedView != null)
            {
                this.AttachedView.ShowReportMessages(new[] { new ReportMessage { Level = DeviceMessageLevel.Error, Message = refusal } }, "Rename");
            }
        }

        #endregion
    }
}
