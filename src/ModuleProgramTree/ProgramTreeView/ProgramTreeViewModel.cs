/*
 * Keeps a tree of ITreeNodeViewModel nodes as one flat, observable list of visible rows in
 * depth-first order, where each row's Level is one more than its parent's and a node's visible
 * descendants follow it directly. Nodes arrive and leave through the public methods or, once
 * subscribed, through their Children collections, whose change events are routed to AddItem,
 * RemoveNode and UpdateChildren. Row property changes drive the rest: IsExpanded inserts or
 * removes a node's descendant rows, and IsSelected, when selection is unique, clears other rows.
 * Visible rows carry a PropertyChanged handler, while whole subtrees, hidden parts included, carry
 * a Children handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraPrinting.Native;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView
{
    public class ProgramTreeViewModel
    {

        #region Private members

        /// <summary>
        /// Rows to show; a node's subtree is found as the run of following rows whose Level is
        /// greater than its own, so this order must hold.
        /// </summary>
        private readonly ObservableCollection<ITreeNodeViewModel> _items;
        /// <summary>
        /// When true, selecting a row clears IsSelected on every other row and IsSubselected on
        /// other rows of a different Type.
        /// </summary>
        private bool _isSelectionUnique;

        #endregion

        #region Public properties

        public ObservableCollection<ITreeNodeViewModel> Items
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// Read on each IsSelected notification, so a change here applies from the next selection
        /// change onward.
        /// </summary>
        public bool IsSelectionUnique
        {
            get { return _isSelectionUnique; }
            set { _isSelectionUnique = value; }
        }
        #endregion
        #region Constructors
        public ProgramTreeViewModel(bool isSelectionUnique)
        {
            _isSelectionUnique = isSelectionUnique;
            _items = new ObservableCollection<ITreeNodeViewModel>();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Appends the node as the last root row and, if it is already expanded, inserts its
        /// visible subtree after it; its Level is left as it was.
        /// </summary>
        public void AddRootItem(ITreeNodeViewModel treeNode)
        {
            // Covers the whole subtree, so later additions under collapsed nodes are still
            // tracked.
            SubscriveNodeEvent(treeNode);
            treeNode.PropertyChanged += OnTreeNodePropertyChanged;
            _items.Add(treeNode);
            if (treeNode.IsExpanded)
            {
                PopulateChildren(treeNode);
            }
        }

        public void AddRootItems(IEnumerable<ITreeNodeViewModel> treeNodes)
        {
            foreach (var node in treeNodes)
            {
                this.AddRootItem(node);
            }
        }

        /// <summary>
        /// A null parent makes the node a root. The node becomes a row only when the parent is a
        /// visible, expanded row; otherwise only its Children events are subscribed, and
        /// PopulateChildren adds it once the parent is expanded.
        /// </summary>
        public void AddItem(ITreeNodeViewModel parent, ITreeNodeViewModel treeNode)
        {
            if (parent == null)
            {
                AddRootItem(treeNode);
                return;
            }
            parent.UpdateHasChildren();
            SubscriveNodeEvent(treeNode);
            if (_items.Contains(parent) && parent.IsExpanded)
            {
                var index = _items.IndexOf(parent);
                // Index of the row just before the new node: the parent row plus each earlier
                // sibling and its visible descendants.
                var lastIndex = GetLastIndex(parent, treeNode, index);
                if (lastIndex < _items.Count && lastIndex >= 0)
                {
                    treeNode.PropertyChanged += OnTreeNodePropertyChanged;
                    treeNode.Level = parent.Level + 1;
                    treeNode.Parent = parent;
                    _items.Insert(lastIndex + 1, treeNode);
                    if (treeNode.IsExpanded)
                    {
                        this.PopulateChildren(treeNode);
                        foreach (var child in treeNode.Children)
                        {
                            if (child.IsExpanded && child.HasChildren)
                            {
                                this.PopulateChildren(child);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The recursion in UnsubscribeNodeEvent also detaches hidden descendants before the list
        /// is emptied.
        /// </summary>
        public void ClearAll()
        {
            foreach (ITreeNodeViewModel item in _items)
            {
                UnsubscribeNodeEvent(item);
            }
            _items.Clear();
        }

        /// <summary>
        /// Removes the node and its visible descendants and detaches handlers from its whole
        /// subtree; a selected node hands selection to its Parent, which then refreshes
        /// HasChildren.
        /// </summary>
        public void RemoveNode(ITreeNodeViewModel treeNode)
        {
            UnsubscribeNodeEvent(treeNode);
            // Must run before the node itself is removed, because descendant rows are located from
            // the node's own index.
            ClearChildren(treeNode);
            if (_items.Contains(treeNode))
            {
                _items.Remove(treeNode);
            }
            if (treeNode.Parent != null)
            {
                if (treeNode.IsSelected)
                {
                    treeNode.Parent.IsSelected = true;
                }
                treeNode.Parent.UpdateHasChildren();    //we update this node hasChildren property only for removed event, not for all event
            }
        }

        public void RemoveNodes(IEnumerable<ITreeNodeViewModel> treeNodes)
        {
            foreach (var node in treeNodes)
            {
                RemoveNode(node);
            }
        }

        /// <summary>
        /// A node left without children is collapsed; an expanded visible node has its child rows
        /// rebuilt from Children in their current order.
        /// </summary>
        public void UpdateChildren(ITreeNodeViewModel treeNode)
        {
            treeNode.UpdateHasChildren();
            if (!treeNode.HasChildren)
            {
                // For a visible row this raises IsExpanded, whose handler removes its child rows.
                treeNode.IsExpanded = false;
                return;
            }
            if (treeNode.IsExpanded && _items.Contains(treeNode))
            {
                ClearChildren(treeNode);
                PopulateChildren(treeNode);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Does nothing for a node that is not a row; otherwise inserts its children directly after
        /// it, with Level and Parent set, then recurses into expanded children that have children.
        /// </summary>
        private void PopulateChildren(ITreeNodeViewModel treeNode)
        {
            if (_items.Contains(treeNode))
            {
                var index = _items.IndexOf(treeNode);
                // Runs only when no deeper rows follow (the node is last, or the next row is at
                // its level or above), so a node whose children are already shown gets nothing
                // added.
                if (index == _items.Count - 1 || _items[index + 1].Level <= treeNode.Level)
                {
                    var i = 0;
                    foreach (var child in treeNode.Children)
                    {
                        child.PropertyChanged += OnTreeNodePropertyChanged;
                        child.Level = treeNode.Level + 1;
                        child.Parent = treeNode;
                        _items.Insert(index + i + 1, child);
                        ++i;
                    }
                    // Each recursive call looks up its child's index again: for a node at index 2
                    // with children X at 3 and Y at 4, an expanded X with one child x1 puts x1 at
                    // 4 and shifts Y to 5.
                    foreach (var child in treeNode.Children)
                    {
                        if (child.IsExpanded && child.HasChildren)
                        {
                            this.PopulateChildren(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The run of following rows deeper than the node is exactly its visible subtree; Children
        /// handlers stay, so hidden nodes keep tracking additions and removals.
        /// </summary>
        private void ClearChildren(ITreeNodeViewModel treeNode)
        {
            if (_items.Contains(treeNode))
            {
                var index = _items.IndexOf(treeNode);
                while ((index + 1) < _items.Count && _items[index + 1].Level > treeNode.Level)
                {
                    _items[index + 1].PropertyChanged -= OnTreeNodePropertyChanged;
                    _items.RemoveAt(index + 1);
                }
            }
        }

        private void SubscriveNodeEvent(ITreeNodeViewModel treeNode)
        {
            treeNode.Children.CollectionChanged += OnChildrenCollectionChanged;
            foreach (var node in treeNode.Children)
            {
                SubscriveNodeEvent(node);
            }
        }
        private void UnsubscribeNodeEvent(ITreeNodeViewModel treeNode)
        {
            treeNode.PropertyChanged -= OnTreeNodePropertyChanged;
            treeNode.Children.CollectionChanged -= OnChildrenCollectionChanged;
            foreach (var node in treeNode.Children)
            {
                UnsubscribeNodeEvent(node);
            }
        }
        /// <summary>
        /// Adds one row for each sibling before addedNode and, recursively, the rows of each
        /// expanded sibling with children, returning when addedNode is met. Example: parent at 4
        /// with children A, B, new, where A is expanded with collapsed children a1 and a2: A gives
        /// 5, a1 and a2 give 6 and 7, B gives 8, so the new node goes at 9.
        /// </summary>
        private int GetLastIndex(ITreeNodeViewModel parent, ITreeNodeViewModel addedNode, int index)
        {
            //recursively find the last child.
            int lastIndex = index;
            foreach (var item in parent.Children)
            {
                if (item == addedNode)
                {
                    return lastIndex;
                }
                lastIndex++;
                if (item.HasChildren && item.IsExpanded)
                {
                    lastIndex = GetLastIndex(item, addedNode, lastIndex);
                }
            }
            return lastIndex;
        }
        #endregion

        #region Event handling
        private void OnTreeNodePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsExpanded")
            {
                var node = (ITreeNodeViewModel)sender;
                if (node.IsExpanded)
                {
                    PopulateChildren(node);
                }
                else
                {
                    ClearChildren(node);
                }
            }
            if (e.PropertyName == "IsSelected" && _isSelectionUnique)
            {
                // Only rows in the list are touched; the sender is passed to Exclude, and the
                // handler is detached during each change so that row's own notification does not
                // re-enter here.
                foreach (ITreeNodeViewModel node in _items.Exclude((ITreeNodeViewModel)sender).Where(n => n.IsSelected))
                {
                    node.PropertyChanged -= this.OnTreeNodePropertyChanged;
                    node.IsSelected = false;
                    node.PropertyChanged += this.OnTreeNodePropertyChanged;
                }
                // Rows of the same Type as the sender keep their subselection.
                foreach (ITreeNodeViewModel node in _items.Exclude((ITreeNodeViewModel)sender).Where(n => n.IsSubselected && !(n.Type == ((ITreeNodeViewModel)sender).Type)))
                {
                    node.PropertyChanged -= this.OnTreeNodePropertyChanged;
                    node.IsSubselected = false;
                    node.PropertyChanged += this.OnTreeNodePropertyChanged;
                }
            }
        }
        /// <summary>
        /// A Move rebuilds the rows under the moved node's parent; other actions add new items,
        /// then remove old ones, so a Replace does both. An event whose item lists are null or
        /// empty changes nothing.
        /// </summary>
        private void OnChildrenCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            if (eventArgs.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move && eventArgs.NewItems != null && eventArgs.NewItems.Count > 0)
            {
                var node = eventArgs.NewItems[0] as ITreeNodeViewModel;
                if (node != null && node.Parent != null)
                {
                    UpdateChildren(node.Parent);
                }
            }
            else
            {
                if (eventArgs.NewItems != null && eventArgs.NewItems.Count > 0)
                {
                    foreach (ITreeNodeViewModel newNode in eventArgs.NewItems)
                    {
                        // Each new node's Parent must already be set; with a null Parent it
                        // becomes a root row.
                        AddItem(newNode.Parent, newNode);
                    }
                }
                if (eventArgs.OldItems != null && eventArgs.OldItems.Count > 0)
                {
                    foreach (ITreeNodeViewModel oldNode in eventArgs.OldItems)
                    {
                        RemoveNode(oldNode);
                    }
                }
            }
        }
        #endregion
    }
}
