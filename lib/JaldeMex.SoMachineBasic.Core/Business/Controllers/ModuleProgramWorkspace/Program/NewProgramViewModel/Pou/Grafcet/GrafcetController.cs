using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet
{
    /// <summary>
    /// Controller of a Grafcet POU: a controller per step and per transition, and the edits of the
    /// Grafcet (steps added, moved, numbered, copied and deleted, links made and taken away), each
    /// recorded for undo. The Grafcet lies on a grid of 32 rows and 32 columns; a transition sits
    /// in the row of the step before it.
    /// </summary>
    public partial class GrafcetController : PouController
    {
        /// <summary>
        /// The number of rows and of columns of the Grafcet's grid.
        /// </summary>
        public const int GridSize = 32;

        private readonly bool _isVirtualized;
        private IUndoRedoService _undoRedo;

        public GrafcetController(GrafcetPou pou)
            : this(pou, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetController"/> class.
        /// </summary>
        /// <param name="pou">The POU.</param>
        /// <param name="isVirtualized">Whether the POU is a copy to preview an edit on (its edits are not recorded).</param>
        public GrafcetController(GrafcetPou pou, bool isVirtualized)
            : base(pou)
        {
            this._isVirtualized = isVirtualized;
            this.MonitoredDescriptors = new ObservableCollection<string>();
            this.GrafcetElementControllers = new ObservableCollection<PouController>(pou.Elements.OfType<GrafcetCellElement>().Select(this.NewElementController));
            pou.Elements.CollectionChanged += this.OnElementsChanged;
            this.PouStatus = MessageLevel.Ok;
        }

        /// <summary>
        /// Occurs when an edit of the Grafcet starts.
        /// </summary>
        public event EventHandler<GrafcetElementActionEventArgs> StartDrawAction;

        /// <summary>
        /// Occurs when an edit of the Grafcet ends.
        /// </summary>
        public event EventHandler<GrafcetElementActionEventArgs> EndDrawAction;

        /// <summary>
        /// Gets the POU.
        /// </summary>
        public new GrafcetPou Pou
        {
            get { return (GrafcetPou)base.Pou; }
        }

        /// <summary>
        /// Gets the controllers of the steps and transitions.
        /// </summary>
        public ObservableCollection<PouController> GrafcetElementControllers { get; private set; }

        /// <summary>
        /// Gets or sets the undo/redo service the edits are recorded with, the steps' and transitions' included.
        /// </summary>
        public IUndoRedoService UndoRedo
        {
            get
            {
                return this._undoRedo;
            }

            set
            {
                this._undoRedo = value;
                foreach (var controller in this.GrafcetElementControllers.OfType<IlLadderController>())
                {
                    controller.UndoRedo = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the program checks.
        /// </summary>
        public ProgramValidationService Validation { get; set; }

        /// <summary>
        /// Gets or sets the view that shows the Grafcet.
        /// </summary>
        public IGrafcetView AttachedGrafcetView { get; set; }

        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        /// <summary>
        /// Gets the step bits watched while the Grafcet is shown (%X and the step number).
        /// </summary>
        public ObservableCollection<string> MonitoredDescriptors { get; private set; }

        #region Steps

        /// <summary>
        /// A step may be added in a cell of the grid that no step holds.
        /// </summary>
        public bool CanAddStep(int row, int column)
        {
            return IsInGrid(row, column) && !this.Pou.Elements.OfType<GrafcetNodeStep>().Any(s => s.Row == row && s.Column == column);
        }

        /// <summary>
        /// Adds a step with the first free step number and an empty rung.
        /// </summary>
        public GrafcetNodeStep AddStep(int row, int column)
        {
            var step = this.NewStep(row, column, this.NextStepNumber(Enumerable.Empty<int>()));
            this.Edit(step, () => this.Pou.Elements.Add(step));
            return step;
        }

        public void ChangeStepNumber(GrafcetNodeStep step, int stepNumber)
        {
            if (step.StepIlLadderPou.StepNumber != stepNumber)
            {
                this.Edit(step, () => step.StepIlLadderPou.StepNumber = stepNumber);
            }
        }

        /// <summary>
        /// Moves steps to cells of the grid, each with the transitions that follow it. Nothing moves
        /// when a cell is out of the grid, is given twice or holds a step that does not move.
        /// </summary>
        /// <returns>Whether the steps moved.</returns>
        public bool MoveSteps(IList<GrafcetNodeStep> steps, IList<Tuple<int, int>> destinations)
        {
            var others = this.Pou.Elements.OfType<GrafcetNodeStep>().Except(steps).ToList();
            if (destinations.Distinct().Count() != destinations.Count
                || destinations.Any(d => !IsInGrid(d.Item1, d.Item2) || others.Any(s => s.Row == d.Item1 && s.Column == d.Item2)))
            {
                return false;
            }

            this.Edit(steps.First(), () =>
            {
                for (int i = 0; i < steps.Count; i++)
                {
                    var step = steps[i];
                    foreach (var transition in this.Pou.Elements.OfType<GrafcetTransition>().Where(t => t.From == step))
                    {
                        transition.Row = destinations[i].Item1;
                        transition.Column = transition.Column - step.Column + destinations[i].Item2;
                    }

                    step.Row = destinations[i].Item1;
                    step.Column = destinations[i].Item2;
                }
            });
            return true;
        }

        /// <summary>
        /// Moves transitions to cells of the grid.
        /// </summary>
        public bool MoveTransitions(IList<GrafcetTransition> transitions, IList<Tuple<int, int>> destinations)
        {
            if (destinations.Any(d => !IsInGrid(d.Item1, d.Item2)))
            {
                return false;
            }

            this.Edit(transitions.First(), () =>
            {
                for (int i = 0; i < transitions.Count; i++)
                {
                    transitions[i].Row = destinations[i].Item1;
                    transitions[i].Column = destinations[i].Item2;
                }
            });
            return true;
        }

        #endregion

        #region Links

        /// <summary>
        /// Links two elements: a step to a step through a new transition (an or-fork joins the
        /// transitions that leave a step, an or-junction those that reach one), an and-fork to a
        /// step with no element before it, a step with no element after it to an and-junction.
        /// </summary>
        /// <returns>The new transition, the and-fork or the and-junction; null when the link is refused.</returns>
        public IGrafcetElement InsertLink(IGrafcetElement from, IGrafcetElement to)
        {
            var fromStep = from as GrafcetNodeStep;
            var toStep = to as GrafcetNodeStep;
            var andFork = from as GrafcetAndFork;
            if (andFork != null && toStep != null && toStep.From == null)
            {
                this.Edit(andFork, () => { andFork.To.Add(toStep); toStep.From = andFork; });
                return andFork;
            }

            var andJunction = to as GrafcetAndJunction;
            if (andJunction != null && fromStep != null && fromStep.To == null)
            {
                this.Edit(andJunction, () => { andJunction.From.Add(fromStep); fromStep.To = andJunction; });
                return andJunction;
            }

            if (fromStep == null || toStep == null
                || !(fromStep.To == null || fromStep.To is GrafcetTransition || fromStep.To is GrafcetOrFork)
                || !(toStep.From == null || toStep.From is GrafcetTransition || toStep.From is GrafcetOrJunction))
            {
                return null;
            }

            var transition = this.NewTransition(fromStep);
            this.Edit(transition, () =>
            {
                this.Pou.Elements.Add(transition);
                this.LinkOut(fromStep, transition);
                this.LinkIn(transition, toStep);
            });
            return transition;
        }

        /// <summary>
        /// Takes a link away: a branch of a fork or of a junction (a fork or a junction left with one
        /// branch goes), else the transition at one end of the link.
        /// </summary>
        public void RemoveLink(IGrafcetElement from, IGrafcetElement to)
        {
            var fork = from as GrafcetFork;
            var junction = to as GrafcetJunction;
            if (fork != null && fork.To.Contains(to))
            {
                this.Edit(fork, () => { fork.To.Remove(to); Relink(to, fork, null); this.Cleanup(); });
            }
            else if (junction != null && junction.From.Contains(from))
            {
                this.Edit(junction, () => { junction.From.Remove(from); Relink(from, junction, null); this.Cleanup(); });
            }
            else
            {
                var removed = from is GrafcetTransition ? from : to is GrafcetTransition ? to : from is GrafcetNodeStep ? to : from;
                this.RemoveElements(new List<IGrafcetElement> { removed });
            }
        }

        /// <summary>
        /// Deletes elements, with the transitions left without a step before or after them; a fork
        /// or a junction left with one branch goes.
        /// </summary>
        public void RemoveElements(IList<IGrafcetElement> elements)
        {
            if (elements.Count == 0)
            {
                return;
            }

            this.Edit(elements[0], () =>
            {
                foreach (var element in elements)
                {
                    this.Pou.Elements.Remove(element);
                }

                this.Cleanup();
            });
        }

        #endregion

        #region Copy and paste

        public bool CanCopy(IGrafcetElement element)
        {
            return element is GrafcetNodeStep;
        }

        /// <summary>
        /// Puts copies of the steps (their cells, numbers and rungs) in the clipboard.
        /// </summary>
        public void CopyElements(IList<IGrafcetElement> elements)
        {
            ClipboardHelper<object>.SetClipboardData(elements.OfType<GrafcetNodeStep>().Select(s => (GrafcetNodeStep)s.CopyValues()).ToList());
        }

        public void CutElements(IList<IGrafcetElement> elements)
        {
            this.CopyElements(elements);
            this.RemoveElements(elements);
        }

        /// <summary>
        /// The copied steps may be pasted when, placed as they were with their top-left one at the
        /// cell, they all fall in free cells of the grid.
        /// </summary>
        public bool CanPaste(int row, int column)
        {
            var steps = ClipboardHelper<object>.GetClipboardData() as List<GrafcetNodeStep>;
            return steps != null && steps.Count > 0 && PastedCells(steps, row, column).All(c => this.CanAddStep(c.Item1, c.Item2));
        }

        /// <summary>
        /// Pastes the copied steps with new step numbers.
        /// </summary>
        /// <returns>The new steps; null when they can't be pasted there.</returns>
        public IList<IGrafcetElement> PasteElements(int row, int column)
        {
            if (!this.CanPaste(row, column))
            {
                return null;
            }

            var copied = (List<GrafcetNodeStep>)ClipboardHelper<object>.GetClipboardData();
            var cells = PastedCells(copied, row, column);
            var numbers = new List<int>();
            var pasted = new List<IGrafcetElement>();
            for (int i = 0; i < copied.Count; i++)
            {
                var step = (GrafcetNodeStep)copied[i].CopyValues();
                step.Row = cells[i].Item1;
                step.Column = cells[i].Item2;
                step.IsInitialStep = false;
                step.StepIlLadderPou.StepNumber = this.NextStepNumber(numbers);
                numbers.Add(step.StepIlLadderPou.StepNumber);
                pasted.Add(step);
            }

            this.Edit(pasted[0], () => pasted.ForEach(s => this.Pou.Elements.Add(s)));
            return pasted;
        }

        #endregion

        #region Checks and monitoring

        /// <summary>
        /// Sets the state of the POU: an error when a step number is not a step of the controller
        /// or is given to another step, else the worst state of the steps and transitions.
        /// </summary>
        public void ValidateGrafcetController()
        {
            if (this.Validation != null && this.Validation.DisableValidation)
            {
                return;
            }

            var numbers = this.Pou.Elements.OfType<GrafcetNodeStep>().Select(s => s.StepIlLadderPou.StepNumber).ToList();
            var wrong = numbers.Count != numbers.Distinct().Count()
                || (this.Validation != null && this.Pou.Elements.OfType<GrafcetNodeStep>().Any(s => !this.Validation.IsValidGrafcetStep(s.StepIlLadderPou.StepNumber) || this.Validation.IsExistingGrafcetStep(s.StepIlLadderPou.StepNumber, s.StepIlLadderPou)));
            this.PouStatus = wrong ? MessageLevel.Error : this.GrafcetElementControllers.Select(c => c.PouStatus).DefaultIfEmpty(MessageLevel.Ok).Max();
        }

        /// <summary>
        /// Watches the bits of the Grafcet's steps.
        /// </summary>
        public void UpdateMonitoredDescriptors()
        {
            this.MonitoredDescriptors.Clear();
            foreach (var step in this.Pou.Elements.OfType<GrafcetNodeStep>().OrderBy(s => s.StepIlLadderPou.StepNumber))
            {
                this.MonitoredDescriptors.Add("%X" + step.StepIlLadderPou.StepNumber);
            }
        }

        public void StopMonitoring()
        {
            this.MonitoredDescriptors.Clear();
        }

        #endregion

        public override void Release()
        {
            this.Pou.Elements.CollectionChanged -= this.OnElementsChanged;
            foreach (var element in this.GrafcetElementControllers)
            {
                element.Release();
            }
        }

        #region Private methods

        private static bool IsInGrid(int row, int column)
        {
            return row >= 0 && row < GridSize && column >= 0 && column < GridSize;
        }

        private static List<Tuple<int, int>> PastedCells(List<GrafcetNodeStep> steps, int row, int column)
        {
            var top = steps.Min(s => s.Row);
            var left = steps.Min(s => s.Column);
            return steps.Select(s => Tuple.Create(row + s.Row - top, column + s.Column - left)).ToList();
        }

        /// <summary>
        /// Gets the first step number that no step of this Grafcet, of the project's Grafcets or of the list has.
        /// </summary>
        private int NextStepNumber(IEnumerable<int> taken)
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            var grafcets = (project == null ? Enumerable.Empty<GrafcetPou>() : project.SoftwareConfiguration.MastPous.OfType<GrafcetPou>()).Concat(new[] { this.Pou });
            var used = new HashSet<int>(grafcets.SelectMany(g => g.Elements.OfType<GrafcetNodeStep>()).Select(s => s.StepIlLadderPou.StepNumber).Concat(taken));
            var number = 0;
            while (used.Contains(number))
            {
                number++;
            }

            return number;
        }

        private GrafcetNodeStep NewStep(int row, int column, int stepNumber)
        {
            var pou = new GrafcetStepPou { StepNumber = stepNumber };
            pou.RungEntities.Add(new RungEntity());
            return new GrafcetNodeStep(pou) { Row = row, Column = column };
        }

        /// <summary>
        /// A new transition in the row of its step, in the step's column or, when a transition
        /// holds it, in the first free column to its right; its condition is the default one (never true).
        /// </summary>
        private GrafcetTransition NewTransition(GrafcetNodeStep fromStep)
        {
            var pou = new GrafcetStepPou { StepNumber = fromStep.StepIlLadderPou.StepNumber, IsTransition = true };
            pou.RungEntities.Add(NewTransitionRung());
            var column = fromStep.Column;
            while (column < GridSize - 1 && this.Pou.Elements.OfType<GrafcetTransition>().Any(t => t.Row == fromStep.Row && t.Column == column))
            {
                column++;
            }

            return new GrafcetTransition(pou) { Row = fromStep.Row, Column = column };
        }

        /// <summary>
        /// Makes the rung of a new transition: the default condition, never true (LD 0, ENDT), drawn in
        /// ladder (a contact 0 and the end of transition in the last column).
        /// </summary>
        public static RungEntity NewTransitionRung()
        {
            var rung = new RungEntity { IlCode = "LD 0\nENDT" };
            rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = "LD 0" });
            rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = "ENDT" });
            foreach (var element in LadderIlConverter.ToLadder(rung.InstructionLines.Select(l => l.InstructionLine), SystemSettingsStore.Current.LadderEditor.ColumnCount))
            {
                rung.LadderEntities.Add(element);
            }

            return rung;
        }

        private void LinkOut(GrafcetNodeStep step, GrafcetTransition transition)
        {
            var previous = step.To as GrafcetTransition;
            var orFork = step.To as GrafcetOrFork;
            if (previous != null)
            {
                orFork = new GrafcetOrFork { From = step };
                this.Pou.Elements.Add(orFork);
                orFork.To.Add(previous);
                previous.From = orFork;
                step.To = orFork;
            }

            if (orFork != null)
            {
                orFork.To.Add(transition);
                transition.From = orFork;
            }
            else
            {
                step.To = transition;
                transition.From = step;
            }
        }

        private void LinkIn(GrafcetTransition transition, GrafcetNodeStep step)
        {
            var previous = step.From as GrafcetTransition;
            var orJunction = step.From as GrafcetOrJunction;
            if (previous != null)
            {
                orJunction = new GrafcetOrJunction { To = step };
                this.Pou.Elements.Add(orJunction);
                orJunction.From.Add(previous);
                previous.To = orJunction;
                step.From = orJunction;
            }

            if (orJunction != null)
            {
                orJunction.From.Add(transition);
                transition.To = orJunction;
            }
            else
            {
                step.From = transition;
                transition.To = step;
            }
        }

        /// <summary>
        /// Takes away the links to elements no longer in the Grafcet, the transitions without an
        /// element before or after them, the forks and junctions without branches, and joins
        /// directly the ends of a fork or a junction left with one branch.
        /// </summary>
        private void Cleanup()
        {
            var elements = this.Pou.Elements;
            var changed = true;
            while (changed)
            {
                changed = false;
                foreach (var element in elements.OfType<GrafcetElement>().ToList())
                {
                    if (!elements.Contains(element))
                    {
                        continue;
                    }

                    var cell = element as GrafcetCellElement;
                    var fork = element as GrafcetFork;
                    var junction = element as GrafcetJunction;
                    if (cell != null)
                    {
                        cell.From = elements.Contains(cell.From) ? cell.From : null;
                        cell.To = elements.Contains(cell.To) ? cell.To : null;
                        if (cell is GrafcetTransition && (cell.From == null || cell.To == null))
                        {
                            elements.Remove(cell);
                            changed = true;
                        }
                    }
                    else if (fork != null)
                    {
                        fork.From = elements.Contains(fork.From) ? fork.From : null;
                        fork.To.Where(e => !elements.Contains(e)).ToList().ForEach(e => fork.To.Remove(e));
                        changed |= this.Collapse(fork, fork.From, fork.To);
                    }
                    else if (junction != null)
                    {
                        junction.To = elements.Contains(junction.To) ? junction.To : null;
                        junction.From.Where(e => !elements.Contains(e)).ToList().ForEach(e => junction.From.Remove(e));
                        changed |= this.Collapse(junction, junction.To, junction.From);
                    }
                }
            }
        }

        /// <summary>
        /// Takes a fork or a junction away when it has no single end or no branch, and joins its
        /// single end to its branch when it has one branch.
        /// </summary>
        private bool Collapse(GrafcetElement element, IGrafcetElement end, ObservableCollection<IGrafcetElement> branches)
        {
            if (end != null && branches.Count > 1)
            {
                return false;
            }

            this.Pou.Elements.Remove(element);
            if (end != null && branches.Count == 1)
            {
                Relink(end, element, branches[0]);
                Relink(branches[0], element, end);
            }

            return true;
        }

        /// <summary>
        /// Makes an element point to another in place of an old one.
        /// </summary>
        private static void Relink(IGrafcetElement element, IGrafcetElement oldElement, IGrafcetElement newElement)
        {
            var cell = element as GrafcetCellElement;
            var fork = element as GrafcetFork;
            var junction = element as GrafcetJunction;
            if (cell != null)
            {
                cell.From = cell.From == oldElement ? newElement : cell.From;
                cell.To = cell.To == oldElement ? newElement : cell.To;
            }
            else if (fork != null)
            {
                fork.From = fork.From == oldElement ? newElement : fork.From;
                Replace(fork.To, oldElement, newElement);
            }
            else if (junction != null)
            {
                junction.To = junction.To == oldElement ? newElement : junction.To;
                Replace(junction.From, oldElement, newElement);
            }
        }

        private static void Replace(ObservableCollection<IGrafcetElement> list, IGrafcetElement oldElement, IGrafcetElement newElement)
        {
            var index = list.IndexOf(oldElement);
            if (index >= 0)
            {
                list[index] = newElement;
            }
        }

        /// <summary>
        /// Runs an edit between the start and the end of a draw action and records it for undo as
        /// the Grafcet's state before and after it.
        /// </summary>
        private void Edit(IGrafcetElement subject, Action change)
        {
            var before = this.SaveState();
            this.Draw(subject, change);
            var after = this.SaveState();
            if (!this._isVirtualized && this.UndoRedo != null)
            {
                this.UndoRedo.Record(() => this.Draw(subject, () => this.RestoreState(after)), () => this.Draw(subject, () => this.RestoreState(before)));
            }

            this.ValidateGrafcetController();
        }

        private void Draw(IGrafcetElement subject, Action change)
        {
            var handler = this.StartDrawAction;
            if (handler != null)
            {
                handler(this, new GrafcetElementActionEventArgs(subject));
            }

            try
            {
                change();
            }
            finally
            {
                handler = this.EndDrawAction;
                if (handler != null)
                {
                    handler(this, new GrafcetElementActionEventArgs(subject));
                }
            }
        }

        private Tuple<List<IGrafcetElement>, Dictionary<GrafcetElement, object>> SaveState()
        {
            var elements = this.Pou.Elements.ToList();
            return Tuple.Create(elements, elements.OfType<GrafcetElement>().ToDictionary(e => e, e => e.SaveState()));
        }

        private void RestoreState(Tuple<List<IGrafcetElement>, Dictionary<GrafcetElement, object>> state)
        {
            foreach (var element in state.Item1.Except(this.Pou.Elements).ToList())
            {
                this.Pou.Elements.Add(element);
            }

            foreach (var saved in state.Item2)
            {
                saved.Key.RestoreState(saved.Value);
            }

            foreach (var element in this.Pou.Elements.Except(state.Item1).ToList())
            {
                this.Pou.Elements.Remove(element);
            }
        }

        private PouController NewElementController(GrafcetCellElement element)
        {
            var controller = element is GrafcetTransition ? new TransitionPouController(element.ElementPou, this) : new StepPouController(element.ElementPou, this);
            controller.UndoRedo = this._undoRedo;
            return controller;
        }

        private void OnElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var element in e.OldItems.OfType<GrafcetCellElement>())
                {
                    var controller = this.GrafcetElementControllers.First(c => c.Pou == element.ElementPou);
                    controller.Release();
                    this.GrafcetElementControllers.Remove(controller);
                }
            }

            if (e.NewItems != null)
            {
                foreach (var element in e.NewItems.OfType<GrafcetCellElement>())
                {
                    this.GrafcetElementControllers.Add(this.NewElementController(element));
                }
            }
        }

        #endregion
    }
}
