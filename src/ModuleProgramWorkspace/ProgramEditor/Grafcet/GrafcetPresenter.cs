/*
 * Keeps a GoXam graph model in step with a Grafcet POU. Rebuild makes a node view model for each
 * step, transition, fork or junction element, then asks every node to create its links and then to
 * lay itself out, with redraws held back meanwhile. The controller's StartDrawAction and
 * EndDrawAction bracket an edit: the outermost start clears the diagram and the matching end
 * rebuilds it, while element changes outside a bracket clear and rebuild at once. Nodes call back
 * through IGrafcetActions to find one another, add or remove links and ask for redraws of the
 * attached editor view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools;
using Microsoft.Practices.ServiceLocation;
using Northwoods.GoXam.Model;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    /// <summary>
    /// The diagram model of a Grafcet POU: a node view model per element of the POU, the links
    /// between their ports, and the actions the nodes ask of the editor. After each edit of the
    /// Grafcet (a draw action of its controller) the nodes and links are made again from the POU.
    /// </summary>
    public class GrafcetPresenter : GraphLinksModel<GrafcetNodeViewModel, string, string, GrafcetLinkViewModel>, IGrafcetActions, IReleaseEvent
    {
        private readonly GrafcetController _grafcetController;
        /// <summary>
        /// Null when no editor view is attached, and ForceRedraw then does nothing.
        /// </summary>
        private IGrafcetEditorView _editorView;
        /// <summary>
        /// Nesting depth of draw actions: for nested pairs, depth 0→1→2→1→0, only the first start
        /// clears and only the last end rebuilds.
        /// </summary>
        private int _drawDepth;
        /// <summary>
        /// Count of StackCannotUpdateLayout calls not yet matched by UnstackCannotUpdateLayout;
        /// while it is above zero ForceRedraw skips the view.
        /// </summary>
        private int _cannotUpdateLayout;
        /// <summary>
        /// Set while step numbers are validated, so a nested call returns at once instead of
        /// validating every step again.
        /// </summary>
        private bool _validatingStepNumbers;

        public GrafcetPresenter(GrafcetController controller, IGrafcetEditorView editorView)
        {
            this._grafcetController = controller;
            // Nodes and Links are also GoXam's sources, so adding to or removing from them changes
            // the diagram directly.
            this.Nodes = new ObservableCollection<GrafcetNodeViewModel>();
            this.Links = new ObservableCollection<GrafcetLinkViewModel>();
            this.NodesSource = this.Nodes;
            this.LinksSource = this.Links;
            this.CommandHandler = new GrafcetCommandHandler(this);
            // A service is fetched only when the controller has none and the view is not an
            // export; the cast leaves null if the registered service is of another class.
            if (controller.Validation == null && !(editorView != null && editorView.DoExport))
            {
                controller.Validation = ServiceLocator.Current.GetInstance<IProgramValidationService>() as ProgramValidationService;
            }

            this.SetGrafcetEditorView(editorView);
            // UnsubscribeEvent removes these same three handlers.
            controller.StartDrawAction += this.OnStartDrawAction;
            controller.EndDrawAction += this.OnEndDrawAction;
            controller.Pou.Elements.CollectionChanged += this.OnElementsChanged;
            this.Rebuild();
        }

        public GrafcetController GrafcetController
        {
            get { return this._grafcetController; }
        }

        public ObservableCollection<GrafcetNodeViewModel> Nodes { get; private set; }

        public ObservableCollection<GrafcetLinkViewModel> Links { get; private set; }

        /// <summary>
        /// Gets the links between nodes.
        /// </summary>
        public IEnumerable<GrafcetLinkViewModel> RealLinks
        {
            get { return this.Links.Where(l => !l.IsInternalLink); }
        }

        /// <summary>
        /// Gets the links inside the fork and junction nodes.
        /// </summary>
        public IEnumerable<GrafcetLinkViewModel> InternalLinks
        {
            get { return this.Links.Where(l => l.IsInternalLink); }
        }

        /// <summary>
        /// Gets the command handler of the editor's diagram.
        /// </summary>
        public GrafcetCommandHandler CommandHandler { get; private set; }

        public int ColumnAtContextMenuOpening { get; set; }

        public int RowAtContextMenuOpening { get; set; }

        public bool CanUpdateLayout
        {
            // True only when every StackCannotUpdateLayout has been matched by an
            // UnstackCannotUpdateLayout.
            get { return this._cannotUpdateLayout == 0; }
        }

        #region IGrafcetActions

        public GrafcetNodeViewModel GetViewModel(IGrafcetElement element)
        {
            // Linear search over Nodes; null for a null element or for one that NewViewModel made
            // no node for.
            return element == null ? null : this.Nodes.FirstOrDefault(n => n.GrafcetElement == element);
        }

        public void AddLink(GrafcetPortViewModel from, GrafcetPortViewModel to)
        {
            // A port has at most one outgoing link: the old one is removed first, so this replaces
            // a link rather than adding a second one.
            this.RemoveLink(from);
            this.Links.Add(new GrafcetLinkViewModel(from, to));
        }

        public void RemoveLink(GrafcetPortViewModel fromPort)
        {
            // Links hold the port id as text, hence the comparison with Id.ToString(); ToList
            // copies the matches so Links can be changed in the loop.
            foreach (var link in this.Links.Where(l => l.FromPort == fromPort.Id.ToString()).ToList())
            {
                link.UnsubscribeEvent();
                this.Links.Remove(link);
            }
        }

        public void RequestUpdate(GrafcetNodeViewModel instigationElement)
        {
            // Every other node of the internal-link kind lays itself out again; the instigating
            // node is not laid out here, only redrawn.
            foreach (var node in this.Nodes.Where(n => n != instigationElement && n is GrafcetNodeWithInternalLinkViewModel).ToList())
            {
                node.OnUpdateLayoutRequested();
            }

            this.ForceRedraw(instigationElement);
        }

        public void ForceRedraw(GrafcetNodeViewModel nodeToRedraw)
        {
            // Does nothing without a view or while layout updates are held, as during Rebuild's
            // link and layout passes.
            if (this._editorView != null && this.CanUpdateLayout)
            {
                this._editorView.InvalidateNode(nodeToRedraw);
                var links = this._editorView.GetLinkByViewModel(nodeToRedraw);
                if (links != null)
                {
                    // The node's links are invalidated too, so they are redrawn along with it.
                    GrafcetExtensions.InvalidateLinks(links.ToList());
                }
            }
        }

        public IList<T> FindElementsFrom<T>(GrafcetNodeViewModel viewModelToStart, GrafcetElementType typeToFind) where T : GrafcetNodeViewModel
        {
            // Walks backwards through Previous, while FindElementsTo walks forwards through Next;
            // both casts assume each element is a GrafcetElement.
            return this.Find<T>(viewModelToStart.GrafcetElement, typeToFind, e => ((GrafcetElement)e).Previous);
        }

        public IList<T> FindElementsTo<T>(GrafcetNodeViewModel viewModelToStart, GrafcetElementType typeToFind) where T : GrafcetNodeViewModel
        {
            return this.Find<T>(viewModelToStart.GrafcetElement, typeToFind, e => ((GrafcetElement)e).Next);
        }

        public void ValidateStepNumberConsistency()
        {
            // A call made while validation runs returns at once; the finally clears the flag even
            // if a step's validation throws.
            if (this._validatingStepNumbers)
            {
                return;
            }

            this._validatingStepNumbers = true;
            try
            {
                foreach (var step in this.Nodes.OfType<GrafcetStepNodeViewModel>())
                {
                    step.ValidateStepNumber();
                }
            }
            finally
            {
                this._validatingStepNumbers = false;
            }
        }

        public void UpdateTransitionLocation(GrafcetTransition transition, int row, int column)
        {
            // Only the model's coordinates change; no redraw is asked for here.
            transition.Row = row;
            transition.Column = column;
        }

        public void StackCannotUpdateLayout()
        {
            // Each call needs a matching UnstackCannotUpdateLayout; the counter lets holds nest,
            // e.g. two stacks need two unstacks before CanUpdateLayout is true.
            this._cannotUpdateLayout++;
        }

        public void UnstackCannotUpdateLayout()
        {
            this._cannotUpdateLayout--;
        }

        public void SetGrafcetEditorView(IGrafcetEditorView editorView)
        {
            // The controller is given the same view, so both refer to the editor in use; passing
            // null detaches it from both.
            this._editorView = editorView;
            this._grafcetController.AttachedGrafcetView = editorView;
        }

        #endregion

        /// <summary>
        /// Links two nodes through the controller of a Grafcet (this one's or a copy's).
        /// </summary>
        public void InsertLink(GrafcetNodeViewModel from, GrafcetNodeViewModel to, GrafcetController controller)
        {
            // If either end is null, nothing happens.
            if (from != null && to != null)
            {
                controller.InsertLink(from.GrafcetElement, to.GrafcetElement);
            }
        }

        /// <summary>
        /// Links two nodes as the linking tool asks.
        /// </summary>
        public override void AddLink(GrafcetNodeViewModel fromData, string fromPort, GrafcetNodeViewModel toData, string toPort)
        {
            // The port names from the tool are ignored: the link is made between the two model
            // elements through the controller.
            this.InsertLink(fromData, toData, this._grafcetController);
        }

        /// <summary>
        /// Makes a link end at another node, as the relinking tool asks: the link goes, and the step
        /// it came from (or the step before the transition it came from) is linked to the node.
        /// </summary>
        public override void RelinkTo(GrafcetLinkViewModel linkData, GrafcetNodeViewModel toData)
        {
            var from = linkData.FromGrafcetNodeViewModel;
            // A link that leaves a transition is moved to the first step found backwards from it
            // through Previous; if no step is found, the link is only removed.
            var step = from as GrafcetStepNodeViewModel ?? this.FindElementsFrom<GrafcetStepNodeViewModel>(from, GrafcetElementType.Step).FirstOrDefault();
            // The old link is removed before the new one is inserted, and it is removed even when
            // no step was found.
            this._grafcetController.RemoveLink(from.GrafcetElement, linkData.ToGrafcetNodeViewModel.GrafcetElement);
            if (step != null)
            {
                this.InsertLink(step, toData, this._grafcetController);
            }
        }

        /// <summary>
        /// Shows again the nodes and links a previewed edit hid or marked.
        /// </summary>
        public void ResetPreviousDeletion()
        {
            // Nodes and links added for the preview keep their flags; only those that existed
            // before are restored.
            foreach (var node in this.Nodes.Where(n => !n.IsTemporaryAdded))
            {
                node.IsGhostNode = false;
                node.IsInvisibleNode = false;
            }

            foreach (var link in this.Links.Where(l => !l.IsTemporaryAdded))
            {
                link.IsGhostLink = false;
            }
        }

        public void UpdateTransitionPositioning(IEnumerable<Guid> elementIds)
        {
            foreach (var node in this.NodesOf(elementIds))
            {
                // The transition column is reset, then computed in two passes, ports without a
                // loop before ports with one.
                node.OnResetTransitionColumnRequested();
                node.OnUpdateTransitionColumnRequested(PortPriorityEnum.StepAlignment | PortPriorityEnum.NoLoopPort);
                node.OnUpdateTransitionColumnRequested(PortPriorityEnum.StepAlignment | PortPriorityEnum.LoopPort);
            }
        }

        public void UpdatePortsPositioning(IEnumerable<Guid> elementIds)
        {
            foreach (var node in this.NodesOf(elementIds))
            {
                // Same order as for transitions: reset, then the pass for ports without a loop,
                // then the one for loop ports.
                node.OnResetPortColumnRequested();
                node.OnUpdatePortColumnRequested(PortPriorityEnum.MultiPortAlignment | PortPriorityEnum.NoLoopPort);
                node.OnUpdatePortColumnRequested(PortPriorityEnum.MultiPortAlignment | PortPriorityEnum.LoopPort);
            }
        }

        public void UpdateLayout(IEnumerable<Guid> elementIds)
        {
            foreach (var node in this.NodesOf(elementIds))
            {
                node.OnUpdateLayoutRequested();
            }
        }

        public void UnsubscribeEvent()
        {
            // Detaches the three handlers the constructor added and disposes every node and link;
            // nothing rebuilds the diagram afterwards.
            this._grafcetController.StartDrawAction -= this.OnStartDrawAction;
            this._grafcetController.EndDrawAction -= this.OnEndDrawAction;
            this._grafcetController.Pou.Elements.CollectionChanged -= this.OnElementsChanged;
            this.Clear();
        }

        private List<GrafcetNodeViewModel> NodesOf(IEnumerable<Guid> elementIds)
        {
            // The ids are copied once, so a lazy sequence is not enumerated again for each node.
            var ids = elementIds.ToList();
            // Ids with no node are skipped, and the nodes come in the order of Nodes, not of
            // elementIds.
            return this.Nodes.Where(n => ids.Contains(n.GrafcetElement.Id)).ToList();
        }

        /// <summary>
        /// Gets the nodes of a type found by following the links one way from an element, through
        /// the elements of other types.
        /// </summary>
        private IList<T> Find<T>(IGrafcetElement start, GrafcetElementType typeToFind, Func<IGrafcetElement, IEnumerable<IGrafcetElement>> next) where T : GrafcetNodeViewModel
        {
            // Breadth-first walk: elements of the wanted type are collected and not walked past,
            // other types are walked through. From a transition, looking back for steps through an
            // or-junction returns the steps before the junction, not the steps before those.
            var found = new List<T>();
            // The start counts as seen, so a loop back to it neither returns it nor walks it
            // again; the start itself is never returned.
            var seen = new HashSet<IGrafcetElement> { start };
            var pending = new Queue<IGrafcetElement>(next(start));
            while (pending.Count > 0)
            {
                var element = pending.Dequeue();
                // Null neighbours and elements already visited are skipped, which ends the walk on
                // looping Grafcets.
                if (element == null || !seen.Add(element))
                {
                    continue;
                }

                // An element of the wanted type with no node, or with a node that is not a T, is
                // neither returned nor walked past.
                var viewModel = this.GetViewModel(element) as T;
                if (element.ElementType == typeToFind)
                {
                    if (viewModel != null)
                    {
                        found.Add(viewModel);
                    }
                }
                else
                {
                    foreach (var following in next(element))
                    {
                        pending.Enqueue(following);
                    }
                }
            }

            return found;
        }

        private void OnStartDrawAction(object sender, GrafcetElementActionEventArgs e)
        {
            // The post-increment compares the old depth, so only the outermost start clears the
            // diagram.
            if (this._drawDepth++ == 0)
            {
                this.Clear();
            }
        }

        private void OnEndDrawAction(object sender, GrafcetElementActionEventArgs e)
        {
            // The pre-decrement means only the end that brings the depth back to zero rebuilds.
            if (--this._drawDepth == 0)
            {
                this.Rebuild();
            }
        }

        private void OnElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Changes made inside a draw action are left for the rebuild at its end.
            if (this._drawDepth == 0)
            {
                this.Clear();
                this.Rebuild();
            }
        }

        private void Clear()
        {
            // Each link drops its event subscriptions and each node is disposed before the
            // collections are emptied; ToList copies guard the loops against the collections
            // changing.
            foreach (var link in this.Links.ToList())
            {
                link.UnsubscribeEvent();
            }

            this.Links.Clear();
            foreach (var node in this.Nodes.ToList())
            {
                node.Dispose();
            }

            this.Nodes.Clear();
        }

        /// <summary>
        /// Makes the nodes of the POU's elements, then their links, then places them.
        /// </summary>
        private void Rebuild()
        {
            // All nodes are added before any link is made, because a node making its links looks
            // up its neighbour's node through GetViewModel.
            this.Clear();
            var nodes = this._grafcetController.Pou.Elements.Select(this.NewViewModel).Where(n => n != null).ToList();
            foreach (var node in nodes)
            {
                this.Nodes.Add(node);
            }

            // Redraws are held during both passes; links are made for every node before any node
            // lays out, since a node's layout uses port columns that the link pass sets.
            this.StackCannotUpdateLayout();
            foreach (var node in nodes)
            {
                node.OnCreateLinksRequested();
            }

            foreach (var node in nodes)
            {
                node.OnUpdateLayoutRequested();
            }

            // Lifting the hold redraws nothing by itself.
            this.UnstackCannotUpdateLayout();
        }

        private GrafcetNodeViewModel NewViewModel(IGrafcetElement element)
        {
            // Any other element type gets no node and is dropped by the Where in Rebuild.
            switch (element.ElementType)
            {
                case GrafcetElementType.Step:
                    return new GrafcetStepNodeViewModel(this, (GrafcetNodeStep)element, this);
                case GrafcetElementType.Transition:
                    return new GrafcetTransitionNodeViewModel(this, (GrafcetTransition)element, this);
                case GrafcetElementType.AndFork:
                    return new GrafcetAndForkNodeViewModel(this, (GrafcetAndFork)element);
                case GrafcetElementType.OrFork:
                    return new GrafcetOrForkNodeViewModel(this, (GrafcetOrFork)element);
                case GrafcetElementType.AndJunction:
                    return new GrafcetAndJunctionNodeViewModel(this, (GrafcetAndJunction)element);
                case GrafcetElementType.OrJunction:
                    return new GrafcetOrJunctionNodeViewModel(this, (GrafcetOrJunction)element);
                default:
                    return null;
            }
        }
    }
}
