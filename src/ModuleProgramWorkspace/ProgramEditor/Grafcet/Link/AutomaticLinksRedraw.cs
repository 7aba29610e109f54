/*
 * Collects the GoXam links whose routes must be recomputed while grafcet elements are drawn, and
 * reroutes them when the outermost draw action ends. Start and end draw events from the controller
 * keep a list of element ids that are currently being drawn. The first start clears the pending
 * link set. Changes to node Row or Column, node additions and removals, and link additions and
 * removals then add links to that set or take them out. When the list becomes empty, the presenter
 * repositions transitions, ports and layout for the nodes touched by pending links. External links
 * are then removed and re-added, and each pending route is invalidated. The constructor attaches
 * every handler, and Dispose detaches them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link
{
    public class AutomaticLinksRedraw : IDisposable
    {
        /// <summary>
        /// Maps link and node view models to their GoXam links. It is set to null in Dispose, after
        /// all handlers are detached.
        /// </summary>
        private IGrafcetEditorView _grafcetditor;  // Grafcet editor
        private readonly GrafcetPresenter _grafcetPresenter;
        /// <summary>
        /// Pending links to reroute. As a set, it holds each link at most once. It is cleared by a
        /// Reset of the presenter's Links and by the first start of a draw action.
        /// </summary>
        private readonly HashSet<Northwoods.GoXam.Link> _linksToInvalidate;
        /// <summary>
        /// A list rather than a set, so an id started twice must also be ended twice before the
        /// list empties, because Remove takes out only one occurrence.
        /// </summary>
        private readonly List<Guid> _grafcetElements;
        /// <summary>
        /// Lets a Reset of Nodes unsubscribe every node that has the property handler, even though
        /// the reset collection no longer lists them.
        /// </summary>
        private readonly HashSet<GrafcetNodeViewModel> _subscribedNodes = new HashSet<GrafcetNodeViewModel>();

        public AutomaticLinksRedraw(IGrafcetEditorView grafcetditor, GrafcetPresenter grafcetPresenter)
        {
            _grafcetditor = grafcetditor;
            _grafcetPresenter = grafcetPresenter;
            _linksToInvalidate = new HashSet<Northwoods.GoXam.Link>();
            _grafcetElements = new List<Guid>();

            _grafcetPresenter.GrafcetController.StartDrawAction += GrafcetControllerOnStartDrawAction;
            _grafcetPresenter.GrafcetController.EndDrawAction += GrafcetControllerOnEndDrawAction;

            _grafcetPresenter.GrafcetController.Pou.PropertyChanged += OnPouPropertyChanged;

            _grafcetPresenter.Links.CollectionChanged += OnLinksCollectionChanged;

            // Nodes that already exist are subscribed here. Nodes added later are subscribed
            // through OnNodesCollectionChanged, which is attached right after.
            foreach (var grafcetNodeViewModel in _grafcetPresenter.Nodes)
            {
                SubscribeNodeViewModel(grafcetNodeViewModel);
            }

            _grafcetPresenter.Nodes.CollectionChanged += OnNodesCollectionChanged;
        }


        private void GrafcetControllerOnStartDrawAction(object sender, GrafcetElementActionEventArgs e)
        {
            // The set is cleared only when no draw action is open, so links gathered during an
            // outer action survive nested starts and ends. Links queued while no action is open
            // are discarded here.
            if (!_grafcetElements.Any())
            {
                _linksToInvalidate.Clear();
            }

            _grafcetElements.Add(e.GrafcetElement.Id);

        }

        private void GrafcetControllerOnEndDrawAction(object sender, GrafcetElementActionEventArgs e)
        {
            // Example: start A, start B, end B leaves [A] and does nothing. The later end A
            // empties the list and runs the processing below.
            _grafcetElements.Remove(e.GrafcetElement.Id);

            if (!_grafcetElements.Any())
            {
                // Repositioning runs only when links are pending. RedrawInternalLinks and the
                // route invalidation run on every outermost end, and the loop sees any links
                // queued by RedrawInternalLinks.
                if (_linksToInvalidate.Any())
                {
                    UpdateTransitions();
                    UpdatePorts();
                    UpdateLayout();
                }
                RedrawInternalLinks();
                // Compute new route
                foreach (var link in _linksToInvalidate)
                {
                    link.Route.InvalidateRoute();
                }
            }
        }

        private void UpdateTransitions()
        {
            _grafcetPresenter.UpdateTransitionPositioning(GetImpactedNodesId());
        }

        private void UpdatePorts()
        {
            _grafcetPresenter.UpdatePortsPositioning(GetImpactedNodesId());
        }

        private void UpdateLayout()
        {
            _grafcetPresenter.UpdateLayout(GetImpactedNodesId());
        }

        /// <summary>
        /// Returns an empty list when nothing is pending. Otherwise it collects endpoint ids from
        /// each pending link: the node id for nodes with internal links, and From, itself and To
        /// for transitions. Example: a link from transition T (S1 to S2) to internal-link node N
        /// yields [N, S1, T, S2].
        /// </summary>
        private IEnumerable<Guid> GetImpactedNodesId()
        {
            var impactedNodesId = new List<Guid>();

            if (_linksToInvalidate.Any())
            {
                foreach (var link in _linksToInvalidate)
                {
                    var fromGrafcetNodeWithInternalLinkViewModel = link.FromData as GrafcetNodeWithInternalLinkViewModel;
                    if (fromGrafcetNodeWithInternalLinkViewModel != null)
                    {
                        impactedNodesId.Add(fromGrafcetNodeWithInternalLinkViewModel.GrafcetElement.Id);
                    }

                    var toGrafcetNodeWithInternalLinkViewModel = link.ToData as GrafcetNodeWithInternalLinkViewModel;
                    if (toGrafcetNodeWithInternalLinkViewModel != null)
                    {
                        impactedNodesId.Add(toGrafcetNodeWithInternalLinkViewModel.GrafcetElement.Id);
                    }

                    var fromGrafcetTransitionNodeViewModel = link.FromData as GrafcetTransitionNodeViewModel;
                    if (fromGrafcetTransitionNodeViewModel != null)
                    {
                        impactedNodesId.Add(fromGrafcetTransitionNodeViewModel.GrafcetElement.From.Id);
                        impactedNodesId.Add(fromGrafcetTransitionNodeViewModel.GrafcetElement.Id);
                        impactedNodesId.Add(fromGrafcetTransitionNodeViewModel.GrafcetElement.To.Id);
                    }

                    var toGrafcetTransitionNodeViewModel = link.ToData as GrafcetTransitionNodeViewModel;
                    if (toGrafcetTransitionNodeViewModel != null)
                    {
                        impactedNodesId.Add(toGrafcetTransitionNodeViewModel.GrafcetElement.From.Id);
                        impactedNodesId.Add(toGrafcetTransitionNodeViewModel.GrafcetElement.Id);
                        impactedNodesId.Add(toGrafcetTransitionNodeViewModel.GrafcetElement.To.Id);
                    }
                }


                // Remove duplicates
                impactedNodesId = impactedNodesId.GroupBy(id => id).Select(id => id.First()).ToList();

                // We need to search som transition view model that are related to a nodes inside imapctedNodesId
                var grafcetTransitionIds = new List<Guid>();
                // Ids with no matching node give null, which fails both type tests and is skipped.
                // For each matching internal-link or transition node, every step-to-step
                // transition on the same Row is also collected.
                foreach (var guid in impactedNodesId)
                {
                    var nodeViewModel = _grafcetPresenter.Nodes.FirstOrDefault(n => n.GrafcetElement.Id == guid);

                    if (nodeViewModel is GrafcetNodeWithInternalLinkViewModel || nodeViewModel is GrafcetTransitionNodeViewModel)
                    {
                        grafcetTransitionIds.AddRange(_grafcetPresenter.Nodes.OfType<GrafcetTransitionNodeViewModel>()
                            .Where(t => t.Row == nodeViewModel.Row &&
                                    t.GrafcetElement.From is GrafcetNodeStep &&
                                    t.GrafcetElement.To is GrafcetNodeStep).Select(n => n.GrafcetElement.Id));
                    }
                }

                // The same-row transitions come first, followed by the impacted ids. GroupBy
                // followed by First removes duplicates and keeps the first occurrence of each id.
                return grafcetTransitionIds.Concat(impactedNodesId).GroupBy(id => id).Select(id => id.First()).ToList();
            }

            return impactedNodesId;
        }

        /// <summary>
        /// Redraw the EmbeddedLinkModelView object
        /// It allow to remove the old link and to insert the new one before to add the old and the new link int
        /// the added object in order to redraw linked link
        /// </summary>
        private void RedrawInternalLinks()
        {
            // The scan covers Links from the index of the first real link to the index of the last
            // internal link, inclusive. It sorts each entry into internal or external. If the
            // first index is past the last one, nothing is collected.
            var internalLinkToRedraw = new HashSet<GrafcetLinkViewModel>();
            var externalLinkToRedraw = new HashSet<GrafcetLinkViewModel>();

            // Get internal link and link before and after it
            if (_grafcetPresenter.Links.Any())
            {
                var firstLink = _grafcetPresenter.RealLinks.FirstOrDefault();
                var lastLink = _grafcetPresenter.InternalLinks.LastOrDefault();
                if (firstLink != null && lastLink != null)
                {
                    for (var i = _grafcetPresenter.Links.IndexOf(firstLink); i <= _grafcetPresenter.Links.IndexOf(lastLink); i++)
                    {
                        if (_grafcetPresenter.Links[i].IsInternalLink)
                        {
                            internalLinkToRedraw.Add(_grafcetPresenter.Links[i]);
                        }
                        else
                        {
                            externalLinkToRedraw.Add(_grafcetPresenter.Links[i]);
                        }
                    }
                }
            }

            // When nothing external lies in that range, the method changes nothing. Otherwise the
            // external links are removed, the routes of the internal links are invalidated, and
            // the external links are appended back at the end of Links.
            if (externalLinkToRedraw.Any())
            {
                // Remove the link from the _grafcetPresenter.Links collection
                foreach (var linkViewModel in externalLinkToRedraw)
                {
                    // Each removal raises OnLinksCollectionChanged, which takes the matching GoXam
                    // link out of the pending set.
                    _grafcetPresenter.Links.Remove(linkViewModel);
                }

                // Invalidate link for internal link only
                foreach (var linkViewModel in internalLinkToRedraw)
                {
                    var link = _grafcetditor.GetLinkByViewModel(linkViewModel);
                    if (link != null)
                    {
                        link.Route.InvalidateRoute();
                    }
                }

                // Add the external link
                foreach (var linkViewModel in externalLinkToRedraw)
                {
                    // Re-adding raises OnLinksCollectionChanged, which queues the link again, so
                    // the following AddLink changes nothing when the link is already pending.
                    _grafcetPresenter.Links.Add(linkViewModel);
                    AddLink(_grafcetditor.GetLinkByViewModel(linkViewModel));
                }
            }
        }

        private void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Elements"))
            {
            }
        }

        /// <summary>
        /// A Reset only unsubscribes the tracked nodes and queues no links. For other actions,
        /// removed nodes are handled before added ones, and both are handled when an event carries
        /// both.
        /// </summary>
        private void OnNodesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var grafcetNodeViewModel in _subscribedNodes.ToList())
                {
                    UnsubscribeNodeViewModel(grafcetNodeViewModel);
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (var oldItem in e.OldItems)
                    {
                        var grafcetElementViewModel = oldItem as GrafcetNodeViewModel;
                        if (grafcetElementViewModel != null)
                        {
                            UnsubscribeNodeViewModel(grafcetElementViewModel);

                            // Add affected links to _linksToInvalidate
                            foreach (var grafcetLinkViewModel in _grafcetPresenter.RealLinks)
                            {
                                var link = _grafcetditor.GetLinkByViewModel(grafcetLinkViewModel);
                                // CanAddLink comes first, so MustInvalidateLink is not evaluated
                                // for links that are already pending. The true flag is passed for
                                // removed nodes and false for added ones.
                                if (CanAddLink(link) && link.MustInvalidateLink(grafcetElementViewModel, true))
                                {
                                    AddLink(link);
                                }
                            }
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (var newItem in e.NewItems)
                    {
                        var grafcetElementViewModel = newItem as GrafcetNodeViewModel;
                        if (grafcetElementViewModel != null)
                        {
                            SubscribeNodeViewModel(grafcetElementViewModel);

                            // Add affected links to _linksToInvalidate
                            foreach (var grafcetLinkViewModel in _grafcetPresenter.RealLinks)
                            {
                                var link = _grafcetditor.GetLinkByViewModel(grafcetLinkViewModel);
                                if (CanAddLink(link) && link.MustInvalidateLink(grafcetElementViewModel, false))
                                {
                                    AddLink(link);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A Reset empties the pending set. Otherwise the removal branch takes precedence, so an
        /// event carrying both OldItems and NewItems only dequeues. Internal links are never queued
        /// or dequeued here.
        /// </summary>
        private void OnLinksCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _linksToInvalidate.Clear();
            }
            else if (e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems)
                {
                    var link = oldItem as GrafcetLinkViewModel;
                    if (link != null && !link.IsInternalLink)
                    {
                        RemoveLink(_grafcetditor.GetLinkByViewModel(link));
                    }
                }
            }
            else if (e.NewItems != null)
            {
                foreach (var newItem in e.NewItems)
                {
                    var link = newItem as GrafcetLinkViewModel;
                    if (link != null && !link.IsInternalLink)
                    {
                        AddLink(_grafcetditor.GetLinkByViewModel(link));
                    }
                }
            }
        }

        /// <summary>
        /// Null is ignored. The node is recorded so that a later Reset or Dispose can detach the
        /// handler.
        /// </summary>
        private void SubscribeNodeViewModel(GrafcetNodeViewModel grafcetNodeViewModel)
        {
            if (grafcetNodeViewModel != null)
            {
                grafcetNodeViewModel.PropertyChanged += OnGrafcetNodeViewModelOnPropertyChanged;
                _subscribedNodes.Add(grafcetNodeViewModel);
            }
        }

        private void UnsubscribeNodeViewModel(GrafcetNodeViewModel grafcetNodeViewModel)
        {
            if (grafcetNodeViewModel != null)
            {
                grafcetNodeViewModel.PropertyChanged -= OnGrafcetNodeViewModelOnPropertyChanged;
                _subscribedNodes.Remove(grafcetNodeViewModel);
            }
        }

        /// <summary>
        /// Only ModelChangedEventArgs are handled, because they carry the old and new values. Plain
        /// PropertyChanged notifications are ignored.
        /// </summary>
        private void OnGrafcetNodeViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var elt = sender as GrafcetNodeViewModel;
            if (elt != null)
            {
                var modelChangedEventArgs = e as ModelChangedEventArgs;
                if (modelChangedEventArgs != null)
                {
                    if (e.PropertyName.Equals("Row") || e.PropertyName.Equals("Column"))
                    {
                        // Invalidate the element itself
                        foreach (var link in _grafcetditor.GetLinkByViewModel(elt))
                        {
                            AddLink(link);
                        }

                        if (e.PropertyName.Equals("Row"))
                        {
                            foreach (var grafcetLinkViewModel in _grafcetPresenter.RealLinks)
                            {
                                var link = _grafcetditor.GetLinkByViewModel(grafcetLinkViewModel);
                                if (CanAddLink(link))
                                {
                                    // Both the old and the new position are tested, with the
                                    // current column. Example: a move from row 2 to row 5 at
                                    // column 1 tests (2, 1) and (5, 1). The values are unboxed as
                                    // int.
                                    if (link.MustInvalidateLink(elt, (int)modelChangedEventArgs.OldValue, elt.Column, true) ||
                                        link.MustInvalidateLink(elt, (int)modelChangedEventArgs.NewValue, elt.Column, true))
                                    {
                                        AddLink(link);
                                    }
                                }
                            }
                        }
                        else if (e.PropertyName.Equals("Column"))
                        {
                            foreach (var grafcetLinkViewModel in _grafcetPresenter.RealLinks)
                            {
                                var link = _grafcetditor.GetLinkByViewModel(grafcetLinkViewModel);
                                if (CanAddLink(link))
                                {
                                    // Same test as for Row, but the row is kept and the old and
                                    // new columns are checked.
                                    if (link.MustInvalidateLink(elt, elt.Row, (int)modelChangedEventArgs.OldValue, true) ||
                                        link.MustInvalidateLink(elt, elt.Row, (int)modelChangedEventArgs.NewValue, true))
                                    {
                                        AddLink(link);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adding guards against duplicates through CanAddLink. Removal in RemoveLink is applied
        /// only when the link is present.
        /// </summary>
        private void AddLink(Northwoods.GoXam.Link link)
        {
            if (CanAddLink(link))
            {
                _linksToInvalidate.Add(link);
            }
        }

        private bool CanAddLink(Northwoods.GoXam.Link link)
        {
            return !_linksToInvalidate.Contains(link);
        }
        private void RemoveLink(Northwoods.GoXam.Link link)
        {
            if (CanRemoveLink(link))
            {
                _linksToInvalidate.Remove(link);
            }
        }

        private bool CanRemoveLink(Northwoods.GoXam.Link link)
        {
            return _linksToInvalidate.Contains(link);
        }


        /// <summary>
        /// Clears the pending state first, then detaches the controller, Pou and collection
        /// handlers. It unsubscribes each node still in Nodes and drops the editor reference last.
        /// </summary>
        public void Dispose()
        {
            _linksToInvalidate.Clear();
            _grafcetElements.Clear();
            _grafcetPresenter.GrafcetController.StartDrawAction -= GrafcetControllerOnStartDrawAction;
            _grafcetPresenter.GrafcetController.EndDrawAction -= GrafcetControllerOnEndDrawAction;

            _grafcetPresenter.GrafcetController.Pou.PropertyChanged -= OnPouPropertyChanged;

            _grafcetPresenter.Links.CollectionChanged -= OnLinksCollectionChanged;

            _grafcetPresenter.Nodes.CollectionChanged -= OnNodesCollectionChanged;

            foreach (var grafcetNodeViewModel in _grafcetPresenter.Nodes)
            {
                UnsubscribeNodeViewModel(grafcetNodeViewModel);
            }

            _grafcetditor = null;
        }
    }
}
