/*
 * Represents one node of the property-page tree: a display name, a page type, an icon text and
 * child nodes, each exposed with change notifications for the TreeView's bindings. Nodes start
 * expanded and carry a fresh Guid. The type is fixed at construction and gates selection, so a
 * node typed None can't become selected. AllChildren flattens the subtree below a node into a new
 * list.
 */
using System;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels
{
    public class PropertiesTreeItemViewModel : ViewModelBase
    {
        #region Attributes

        private bool _isSelected;
        /// <summary>
        /// True by default so a new tree shows every level opened without user action.
        /// </summary>
        private bool _isExpanded = true;
        private string _name;
        private readonly ObservableCollection<PropertiesTreeItemViewModel> _children;
        /// <summary>
        /// Readonly and set only by the two-argument constructor; the one-argument constructor
        /// leaves it at the enum's default value.
        /// </summary>
        private readonly PropertiesTreeItemType _type;
        private string _icon;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        public ObservableCollection<PropertiesTreeItemViewModel> Children
        {
            get
            {
                return _children;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public PropertiesTreeItemType Type
        {
            get
            {
                return _type;
            }
        }

        public string Icon
        {
            get
            {
                return _icon;
            }

            // Unlike IsSelected and IsExpanded, Icon and Name notify on every assignment, even
            // when the value doesn't change.
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Writes to a None-typed node are dropped without notification, so the root's flag
                // stays false even if the TreeView tries to select it; the presenter's
                // SelectedItem is set separately by the view's handler.
                if (_isSelected != value && _type != PropertiesTreeItemType.None)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                // Skipping equal values avoids a redundant notification when the TwoWay binding
                // writes back the value it already shows.
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesTreeItemViewModel"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public PropertiesTreeItemViewModel(string name)
        {
            // Each instance gets its own Guid, so two nodes with the same name and type still
            // differ by Id.
            Id = Guid.NewGuid();
            _name = name;
            _children = new ObservableCollection<PropertiesTreeItemViewModel>();
            _icon = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertiesTreeItemViewModel"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        public PropertiesTreeItemViewModel(string name, PropertiesTreeItemType type) : this(name)
        {
            _type = type;
        }
        #endregion
        #region Getters

        /// <summary>
        /// Gets all children.
        /// </summary>
        /// <value>
        /// All children.
        /// </value>
        public ObservableCollection<PropertiesTreeItemViewModel> AllChildren
        {
            get
            {
                // Builds a new collection on every read by a depth-first pre-order walk: each
                // child is added, then all of its descendants, recursively. The node itself is
                // excluded, and the result is a snapshot, so adding to it doesn't change the tree
                // and later tree changes don't reach it. For the presenter's root with five leaf
                // pages this yields those five; for A holding B holding C, A.AllChildren yields B
                // then C.
                var childrenCollection =
                    new ObservableCollection<PropertiesTreeItemViewModel>();
                foreach (var child in Children)
                {
                    childrenCollection.Add(child);
                    foreach (var childChild in child.AllChildren)
                    {
                        childrenCollection.Add(childChild);
                    }
                }
                return childrenCollection;
            }
        }
        #endregion
    }
}
