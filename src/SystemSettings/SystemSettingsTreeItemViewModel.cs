/*
 * Node view model for the system settings tree. Each node has a name, icon, fixed type and a child
 * collection. It also raises change notifications for binding. Nodes of type None cannot become
 * selected. AllChildren flattens the subtree below a node into a new collection on each call.
 */
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public class SystemSettingsTreeItemViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The collection reference never changes, but its contents can be edited by callers
        /// through Children.
        /// </summary>
        private readonly ObservableCollection<SystemSettingsTreeItemViewModel> _children;
        private readonly SystemSettingsTreeItemType _type;
        /// <summary>
        /// Nodes start expanded, so the whole tree is open when first shown.
        /// </summary>
        private bool _isExpanded = true;
        private bool _isSelected;
        private string _name;
        private string _icon;

        #endregion

        #region Public properties

        public ObservableCollection<SystemSettingsTreeItemViewModel> Children
        {
            get { return _children; }
        }

        public SystemSettingsTreeItemType Type
        {
            get { return _type; }
        }

        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Assignments to a None-type node are ignored, which keeps header or grouping
                // nodes from ever reading as selected.
                if (_type != SystemSettingsTreeItemType.None)
                {
                    if (_isSelected != value)
                    {
                        _isSelected = value;
                        OnPropertyChanged("IsSelected");
                    }
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Notifies only on an actual change, which avoids redundant events from two-way
                // tree bindings.
                if(_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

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

        #region ctor
        public SystemSettingsTreeItemViewModel(string name)
        {
            _name = name;
            // The icon starts as an empty string rather than null.
            _icon = string.Empty;
            _children = new ObservableCollection<SystemSettingsTreeItemViewModel>();
        }

        /// <summary>
        /// The one-argument constructor leaves _type at the enum's default value; this overload
        /// sets it explicitly.
        /// </summary>
        public SystemSettingsTreeItemViewModel(string name, SystemSettingsTreeItemType type)
            : this(name)
        {
            _type = type;
        }

        #endregion ctor

        /// <summary>
        /// Depth-first preorder, excluding the node itself. For children B (with child C) and D,
        /// the result is B, C, D. A fresh collection is built on every access, so changes to it do
        /// not touch the tree.
        /// </summary>
        public ObservableCollection<SystemSettingsTreeItemViewModel> AllChildren
        {
            get
            {
                var list = new ObservableCollection<SystemSettingsTreeItemViewModel>();
                foreach (var child in Children)
                {
                    list.Add(child);
                    // Recurses into each child, so the cost grows with the subtree size on every
                    // read.
                    foreach (var ch in child.AllChildren)
                    {
                        list.Add(ch);
                    }
                }
                return list;
            }
        }
    }
}
