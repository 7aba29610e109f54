/*
 * Previews the result of linking two grafcet nodes without changing the edited grafcet's model.
 * VirtualizeAddition clones the shown POU into a separate controller and presenter and runs
 * InsertLink on that clone. It then compares node ids, link ids and operator widths taken before
 * and after the insertion to find what the insertion created or touched. New nodes and links are
 * returned flagged as temporary ghosts, and pre-existing endpoint nodes are flagged temporary and
 * either ghost or invisible. Results are cached per from/to pair, ResetPreviousAddition strips
 * temporary items from the shown presenter before each preview, and Dispose unsubscribes every
 * clone built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Features
{
    public class LinkCreationGhost : IDisposable
    {
        private readonly GrafcetPresenter _grafcetPresenter;
        /// <summary>
        /// Clone built by the latest InitFromModel; replaced on every preview that misses the
        /// cache.
        /// </summary>
        private GrafcetPou _virtualizedGrafcetPou;
        private GrafcetPresenter _virtualizedGrafcetPresenter;
        private GrafcetController _virtualizedGrafcetController;
        /// <summary>
        /// Every clone's controller and presenter built so far, kept so Dispose can unsubscribe
        /// their events; entries are only added here and only removed by Dispose.
        /// </summary>
        private readonly Dictionary<GrafcetController, GrafcetPresenter> _grafcetPresenters;
        /// <summary>
        /// Element and link ids of the freshly built clone, captured before the insertion;
        /// subtracting them from the post-insertion ids gives what was added.
        /// </summary>
        private List<Guid> _oldNodeIds;
        private List<String> _oldLinkIds;
        private Dictionary<Guid, int> _oldOperatorWidthDict;

        /// <summary>
        /// Maps an original from-node id to the original to-node ids already previewed from it; the
        /// two caches below hold those previews' results under the BuildKey of each pair.
        /// </summary>
        private readonly Dictionary<Guid, List<Guid>> _cacheStartNodeEndNodes;
        private readonly Dictionary<string, List<GrafcetNodeViewModel>> _cacheAddedNodes;
        private readonly Dictionary<string, List<GrafcetLinkViewModel>> _cacheAddedLinks;

        public LinkCreationGhost(GrafcetPresenter grafcetPresenter)
        {
            _grafcetPresenter = grafcetPresenter;
            _cacheStartNodeEndNodes = new Dictionary<Guid, List<Guid>>();
            _cacheAddedNodes = new Dictionary<string, List<GrafcetNodeViewModel>>();
            _cacheAddedLinks = new Dictionary<string, List<GrafcetLinkViewModel>>();
            _grafcetPresenters = new Dictionary<GrafcetController, GrafcetPresenter>();
        }

        #region Public methods

        public void ResetPreviousAddition()
        {
            // Ids are copied with ToList before any removal, so Nodes is not modified while the
            // Where query is still enumerating it; each id is then looked up again and removed
            // only if still present.
            foreach (Guid idToRemove in _grafcetPresenter.Nodes.Where(n => n.IsTemporaryAdded).Select(n => n.GrafcetElement.Id).ToList())
            {
                GrafcetNodeViewModel nodeToRemove = _grafcetPresenter.Nodes.FirstOrDefault(n => n.GrafcetElement.Id == idToRemove);
                if (nodeToRemove != null)
                {
                    _grafcetPresenter.Nodes.Remove(nodeToRemove);
                }
            }

            // Same two-pass removal for links flagged IsTemporaryAdded, which is how BuildNewLink
            // marks every link this class returns.
            foreach (string idToRemove in _grafcetPresenter.Links.Where(l => l.IsTemporaryAdded).Select(l => l.Id).ToList())
            {
                GrafcetLinkViewModel linkToRemove = _grafcetPresenter.Links.FirstOrDefault(n => n.Id == idToRemove);
                if (linkToRemove != null)
                {
                    _grafcetPresenter.Links.Remove(linkToRemove);
                }
            }

            #region reset ghost nodes
            // Clears the ghost flag on every node left in the shown presenter; IsInvisibleNode is
            // not reset here.
            foreach (GrafcetNodeViewModel grafcetNodeViewModel in _grafcetPresenter.Nodes)
            {
                grafcetNodeViewModel.IsGhostNode = false;
            }

            #endregion
            #region reset ghost links

            foreach (GrafcetLinkViewModel grafcetLinkViewModel in _grafcetPresenter.Links)
            {
                grafcetLinkViewModel.IsGhostLink = false;
            }
            #endregion
        }

        /// <summary>
        /// Return a Tuple containing the added nodes and the added links
        /// </summary>
        public Tuple<List<GrafcetNodeViewModel>, List<GrafcetLinkViewModel>> VirtualizeAddition(GrafcetNodeViewModel fromNodeViewModel, GrafcetNodeViewModel toNodeViewModel)
        {
            //1) reinit addition
            ResetPreviousAddition();

            // Order-sensitive key: previewing A to B and B to A produce different keys and
            // separate cache entries.
            string currentKey = BuildKey(fromNodeViewModel.GrafcetElement.Id, toNodeViewModel.GrafcetElement.Id);

            // Because the first test must hold, the whole condition reduces to "this from id was
            // cached and its list already contains the to id". On a hit, the view model instances
            // built by the earlier preview are returned again with their flags as last set.
            if (_cacheStartNodeEndNodes.ContainsKey(fromNodeViewModel.GrafcetElement.Id) &&
                (!_cacheStartNodeEndNodes.ContainsKey(fromNodeViewModel.GrafcetElement.Id) || !_cacheStartNodeEndNodes[fromNodeViewModel.GrafcetElement.Id].All(id => id != toNodeViewModel.GrafcetElement.Id)))
            {
                return new Tuple<List<GrafcetNodeViewModel>, List<GrafcetLinkViewModel>>(_cacheAddedNodes[currentKey], _cacheAddedLinks[currentKey]);
            }

            //2) init virtualizedGrafcetController + virtualizedGrafcetPresenter from model
            InitFromModel();
            // Translates the ids of the shown grafcet's nodes into the ids of their counterparts
            // in the clone, which are then searched for among the clone's elements.
            Guid idFrom = _virtualizedGrafcetPou.DictOldIdNewId[fromNodeViewModel.GrafcetElement.Id];
            Guid idTo = _virtualizedGrafcetPou.DictOldIdNewId[toNodeViewModel.GrafcetElement.Id];

            // Operator widths must be captured before InsertLink runs, so GetIncreasedOperatorsId
            // can compare against them afterwards.
            _oldOperatorWidthDict = GetOldOperatorWidthDict();

            //3) apply addition on virtualized grafcet
            GrafcetNodeViewModel virtualizedFrom = _virtualizedGrafcetPresenter.GetViewModel(_virtualizedGrafcetController.Pou.Elements.FirstOrDefault(e => e.Id == idFrom));
            GrafcetNodeViewModel virtualizedTo = _virtualizedGrafcetPresenter.GetViewModel(_virtualizedGrafcetController.Pou.Elements.FirstOrDefault(e => e.Id == idTo));
            // Although called on the shown presenter, the insertion is given the clone's
            // controller and view models rather than the shown grafcet's.
            _grafcetPresenter.InsertLink(virtualizedFrom, virtualizedTo, _virtualizedGrafcetController);

            //4) retrieve changes : new and updated nodes + new and updated links
            List<Guid> virtualizedNodeIds = _virtualizedGrafcetPou.Elements.Select(e => e.Id).ToList();
            List<String> virtualizedLinkIds = _virtualizedGrafcetPresenter.Links.Select(l => l.Id).ToList();
            // Set difference: with old ids {A, B} and clone ids {A, B, C}, only C is treated as
            // added. Nodes that merely changed are not found here but through the added links
            // below.
            List<Guid> addedNodeIds = virtualizedNodeIds.Except(_oldNodeIds).ToList();
            List<String> addedLinkIds = virtualizedLinkIds.Except(_oldLinkIds).ToList();
            // Uses the snapshot taken before the insertion; only operators that exist in that
            // snapshot can be reported.
            List<Guid> increasedOperatorNodesIds = GetIncreasedOperatorsId(_oldOperatorWidthDict);

            var lastAddedNodes = new List<GrafcetNodeViewModel>();
            var lastAddedLinks = new List<GrafcetLinkViewModel>();
            lastAddedNodes.AddRange(BuildNewNodes(addedNodeIds));

            foreach (string addedLinkId in addedLinkIds)
            {
                GrafcetLinkViewModel addedLink = _virtualizedGrafcetPresenter.Links.FirstOrDefault(l => l.Id == addedLinkId);
                if (addedLink != null)
                {
                    lastAddedLinks.Add(BuildNewLink(addedLink));

                    //update nodes who were already existing 
                    var linkedOldNodeFromId = addedLink.FromGrafcetNodeViewModel.GrafcetElement.Id;
                    // A node that existed before and sits at an end of an added link is returned
                    // as well; it is appended once per added link touching it, so it can appear
                    // more than once.
                    if (_oldNodeIds.Contains(linkedOldNodeFromId))
                    {
                        lastAddedNodes.Add(UpdateExistingNode(addedLink.FromGrafcetNodeViewModel, increasedOperatorNodesIds));
                    }

                    var linkedOldNodeToId = addedLink.ToGrafcetNodeViewModel.GrafcetElement.Id;
                    if (_oldNodeIds.Contains(linkedOldNodeToId))
                    {
                        lastAddedNodes.Add(UpdateExistingNode(addedLink.ToGrafcetNodeViewModel, increasedOperatorNodesIds));
                    }
                }
            }

            // Reached only on a cache miss, so the pair is not yet in the caches when it is
            // stored.
            HistorizeCurrentGhost(currentKey, fromNodeViewModel, toNodeViewModel, lastAddedNodes, lastAddedLinks);

            return new Tuple<List<GrafcetNodeViewModel>, List<GrafcetLinkViewModel>>(lastAddedNodes, lastAddedLinks);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Concatenates both GUID strings, from id first.
        /// </summary>
        private static string BuildKey(Guid fromNodeId, Guid toNodeId)
        {
            return fromNodeId.ToString() + toNodeId;
        }


        /// <summary>
        /// Builds a new clone, controller and presenter on each call and registers them for
        /// Dispose. Must run before the id lookups and GetOldOperatorWidthDict, which read the
        /// fields it sets.
        /// </summary>
        private void InitFromModel()
        {
            _virtualizedGrafcetPou = ((ProgramOrganizationUnits)_grafcetPresenter.GrafcetController.Pou).Clone() as GrafcetPou;
            _virtualizedGrafcetController = new GrafcetController(_virtualizedGrafcetPou, true);
            _virtualizedGrafcetPresenter = new GrafcetPresenter(_virtualizedGrafcetController, new GrafcetEditor { DoExport = true });
            _grafcetPresenters.Add(_virtualizedGrafcetController, _virtualizedGrafcetPresenter);

            _oldNodeIds = _virtualizedGrafcetPou.Elements.Select(e => e.Id).ToList();
            _oldLinkIds = _virtualizedGrafcetPresenter.Links.Select(l => l.Id).ToList();
        }

        /// <summary>
        /// Get old grafcet's operator width dict
        /// </summary>
        private Dictionary<Guid, int> GetOldOperatorWidthDict()
        {
            // Only elements implementing a multiple-input or multiple-output interface are
            // recorded; their view models are cast to GrafcetNodeWithInternalLinkViewModel, and
            // the cast throws if a view model is of another type.
            var oldOperatorWidthDict = new Dictionary<Guid, int>();
            foreach (var id in _oldNodeIds)
            {
                var grafcetElement = _virtualizedGrafcetController.Pou.Elements.FirstOrDefault(e => e.Id == id);
                if (grafcetElement is IGrafcetMultipleInputsElement || grafcetElement is IGrafcetMultipleOutputsElement)
                {
                    oldOperatorWidthDict.Add(id, ((GrafcetNodeWithInternalLinkViewModel)_virtualizedGrafcetPresenter.GetViewModel(_virtualizedGrafcetController.Pou.Elements.First(e => e.Id == id))).Width);
                }
            }

            return oldOperatorWidthDict;
        }


        /// <summary>
        /// Get the ids of the operators whose width has increased
        /// </summary>
        private List<Guid> GetIncreasedOperatorsId(Dictionary<Guid, int> oldOperatorWidthDict)
        {
            // Strictly greater only: an operator whose width went from 2 to 3 is reported, one
            // still at 2 or reduced is not. First throws if an operator recorded before the
            // insertion no longer exists in the clone.
            var ids = new List<Guid>();
            foreach (var keyValuePair in oldOperatorWidthDict)
            {
                if (((GrafcetNodeWithInternalLinkViewModel)_virtualizedGrafcetPresenter.GetViewModel(_virtualizedGrafcetController.Pou.Elements.First(e => e.Id == keyValuePair.Key))).Width > keyValuePair.Value)
                {
                    ids.Add(keyValuePair.Key);
                }
            }
            return ids;
        }


        ///To build new added nodes which should be temporary added
        private IEnumerable<GrafcetNodeViewModel> BuildNewNodes(IEnumerable<Guid> addedIds)
        {
            // Ids with no matching view model in the clone's presenter are skipped. Steps get
            // StepNumber "-1", and every returned node is flagged both temporary and ghost.
            var nodes = new List<GrafcetNodeViewModel>();
            foreach (Guid addedId in addedIds)
            {
                GrafcetNodeViewModel nodeAdded = _virtualizedGrafcetPresenter.Nodes.FirstOrDefault(e => e.GrafcetElement.Id == addedId);

                if (nodeAdded != null)
                {
                    var step = nodeAdded as GrafcetStepNodeViewModel;
                    if (step != null)
                    {
                        step.StepNumber = "-1";
                    }

                    nodeAdded.IsTemporaryAdded = true;
                    nodeAdded.IsGhostNode = true;

                    if (nodeAdded is GrafcetNodeWithInternalLinkViewModel)
                    {
                        // Requests a port column update twice with the same priorities, once with
                        // NoLoopPort and once with LoopPort.
                        nodeAdded.OnUpdatePortColumnRequested(PortPriorityEnum.StepAlignment | PortPriorityEnum.MultiPortAlignment | PortPriorityEnum.NoLoopPort);
                        nodeAdded.OnUpdatePortColumnRequested(PortPriorityEnum.StepAlignment | PortPriorityEnum.MultiPortAlignment | PortPriorityEnum.LoopPort);
                    }
                    nodes.Add(nodeAdded);
                }
            }

            return nodes;
        }

        /// <summary>
        /// To mark existing nodes touched by the new links as temporary added
        /// </summary>
        private static GrafcetNodeViewModel UpdateExistingNode(GrafcetNodeViewModel grafcetNodeViewModel, IEnumerable<Guid> increasedOperatorNodes)
        {
            // Existing endpoints are always flagged temporary. Only an operator whose width grew
            // becomes a ghost; any other operator, and every node that is not an operator, becomes
            // invisible. Example: a widened operator becomes a ghost, and a step becomes
            // invisible.
            var step = grafcetNodeViewModel as GrafcetStepNodeViewModel;
            if (step != null)
            {
                step.StepNumber = "-1";
            }

            grafcetNodeViewModel.IsTemporaryAdded = true;

            if (grafcetNodeViewModel is GrafcetNodeWithInternalLinkViewModel)
            {
                if (increasedOperatorNodes.Contains(grafcetNodeViewModel.GrafcetElement.Id))
                {
                    grafcetNodeViewModel.IsGhostNode = true;
                }
                else
                {
                    grafcetNodeViewModel.IsInvisibleNode = true;
                }
            }
            else
            {
                grafcetNodeViewModel.IsInvisibleNode = true;
            }

            return grafcetNodeViewModel;
        }


        ///To build new added links which should be temporary added
        private static GrafcetLinkViewModel BuildNewLink(GrafcetLinkViewModel grafcetLinkViewModel)
        {
            // Marks the clone's link view model in place and returns the same instance.
            grafcetLinkViewModel.IsTemporaryAdded = true;
            grafcetLinkViewModel.IsGhostLink = true;
            return grafcetLinkViewModel;
        }

        /// <summary>
        /// Save current temporary changes
        /// </summary>
        private void HistorizeCurrentGhost(
            string key,
            GrafcetNodeViewModel fromNodeViewModel, GrafcetNodeViewModel toNodeViewModel,
            List<GrafcetNodeViewModel> addedNodes, List<GrafcetLinkViewModel> addedLinks)
        {
            // Appends the to id to the from node's list, creating the list on first use.
            if (!_cacheStartNodeEndNodes.ContainsKey(fromNodeViewModel.GrafcetElement.Id))
            {
                _cacheStartNodeEndNodes.Add(fromNodeViewModel.GrafcetElement.Id, new List<Guid> { toNodeViewModel.GrafcetElement.Id });
            }
            else
            {
                _cacheStartNodeEndNodes[fromNodeViewModel.GrafcetElement.Id].Add(toNodeViewModel.GrafcetElement.Id);
            }

            // Dictionary.Add throws on a duplicate key; the cache check in VirtualizeAddition
            // keeps a repeated pair from reaching this point.
            _cacheAddedNodes.Add(key, addedNodes);
            _cacheAddedLinks.Add(key, addedLinks);
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Performs all needed operations to release unmanaged resources encapsulated by this object instance.
        /// </summary>
        public void Dispose()
        {
            // Clears the caches, then unsubscribes the presenter and controller of every clone
            // ever built; the shown presenter passed to the constructor is not unsubscribed here.
            this._cacheStartNodeEndNodes.Clear();
            this._cacheAddedNodes.Clear();
            this._cacheAddedLinks.Clear();
            foreach (KeyValuePair<GrafcetController, GrafcetPresenter> grafcetPresenter in this._grafcetPresenters)
            {
                grafcetPresenter.Value.UnsubscribeEvent();
                ((PouController)grafcetPresenter.Key).UnsubscribeEvent();
            }
            this._grafcetPresenters.Clear();
        }

        #endregion
    }
}
