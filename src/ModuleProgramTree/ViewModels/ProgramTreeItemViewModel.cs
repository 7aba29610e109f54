using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    /// <summary>
    /// Defines the items of the program tree view
    /// </summary>
    public class ProgramTreeItemViewModel : ViewModelBase, ITreeNodeViewModel
    {
        #region Fields

        private ITreeNodeViewModel _parent;
        private readonly ObservableCollection<ITreeNodeViewModel> _children;
        private readonly ProgramTreeItemType _type;
        private int _level;
        private bool _isEditable;

        private bool _isExpanded;
        private bool _isSelected;
        private bool _isSubselected;
        private bool _renamingMode;

        private string _name;
        private string _textBefore;
        private string _textAfter;
        private MessageLevel _messageLevel;
        private Image _icon;
        private Guid _id;

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the level of the tree item.
        /// </summary>
        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                OnPropertyChanged("Level");
            }
        }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>
        /// The parent.
        /// </value>
        public ITreeNodeViewModel Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                OnPropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        public ObservableCollection<ITreeNodeViewModel> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Determines if the node has children.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has children; otherwise, <c>false</c>.
        /// </value>
        public bool HasChildren
        {
            get
            {
                return Children.Any();
            }
        }

        /// <summary>
        /// Determines if the node is editable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is editable; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                _isEditable = value;
                OnPropertyChanged("IsEditable");
            }
        }

        /// <summary>
        /// Determines if devicePool and InternalRtc are visible for Internal RealTime Clock.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible
        {
            get
            {
                return !(Type.Equals(ProgramTreeItemType.InternalRealTimeClock))
               || SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.InternalRtc;
            }
        }


        /// <summary>
        /// Gets the type of tree item.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public ProgramTreeItemType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        public Image Icon
        {
            get { return _icon; }
            set
            {
                if (_icon == value)
                {
                    return;
                }
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Determines if the tree item is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged("IsSelected");
                OnPropertyChanged("TextColor");
            }
        }

        /// <summary>
        /// Determines if the tree item is subselected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSubselected
        {
            get { return _isSubselected; }
            set
            {
                if (_isSubselected == value)
                {
                    return;
                }
                _isSubselected = value;
                OnPropertyChanged("IsSubselected");
                OnPropertyChanged("TextColor");
            }
        }

        /// <summary>
        /// Determines if the tree item is expanded.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpanded
        {
            get { return _isExpanded; }

            set 
            {
                if (_isExpanded == value || RenamingMode || IsThereAChildrenInEditMode())
                {     
                    return;
                }

                _isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Gets the name of the tree item.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                {
                    return;
                }
                _name = value;
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayedName");
                OnNameChanged(_name);
            }
        }

        public string TextAfter
        {
            get { return _textAfter; }
            set
            {
                if (_textAfter == value)
                {
                    return;
                }
                _textAfter = value;
                OnPropertyChanged("TextAfter");
            }
        }

        public string TextBefore
        {
            get { return _textBefore; }
            set
            {
                if (_textBefore == value)
                {
                    return;
                }
                _textBefore = value;
                OnPropertyChanged("TextBefore");
                OnPropertyChanged("DisplayedName");
            }
        }

        public string DisplayedName
        {
            get { return TextBefore + Name; }
        }

        /// <summary>
        /// Gets or sets the renaming mode.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is in renaming mode; otherwise, <c>false</c>.
        /// </value>
        public bool RenamingMode
        {
            get { return _renamingMode; }
            set
            {
                if (_renamingMode == value)
                {
                    return;
                }
                _renamingMode = value;
                if (RenamingMode || IsThereAChildrenInEditMode())
                {
                    // When we are renaming, we have to expand node. Without that, the editable textbox does not appear.
                    if (!_isExpanded)
                    {
                        _isExpanded = true;
                        OnPropertyChanged("IsExpanded");
                    }
                }
                OnPropertyChanged("RenamingMode");
            }
        }


        /// <summary>
        /// Gets the color of the text.
        /// </summary>
        /// <value>
        /// The color of the text.
        /// </value>
        public SolidColorBrush TextColor
        {
            get
            {
                if (IsSelected)
                {
                    return System.Windows.Media.Brushes.White;
                }
                return BlackColor;
            }
        }

        /// <summary>
        /// Gets and sets the message level.
        /// </summary>
        /// <value>
        /// The message level.
        /// </value>
        public MessageLevel MessageLevel
        {
            get { return _messageLevel; }
            set
            {
                if (_messageLevel == value)
                {
                    return;
                }

                _messageLevel = value;
                OnPropertyChanged("MessageLevel");
            }
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                {
                    return;
                }

                _id = value;
                OnPropertyChanged("Id");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="isEditable">Determines if the tree item is editable</param>
        public ProgramTreeItemViewModel(ITreeNodeViewModel parent, string name, ProgramTreeItemType type, bool isEditable = false)
        {
            _parent = parent;
            _name = name;
            _type = type;
            _isEditable = isEditable;
            _children = new ObservableCollection<ITreeNodeViewModel>();

            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.
                PropertyChanged += OnHardwareConfigurationChanged;

            if (ProgramTreeItemType.PouConfiguration != type)
            {
                return;
            }

            SoMachineBasicContext.Instance.ApplicationContext.ProgramStatusChanged
                += OnProgramStatusChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raised when name changes
        /// </summary>
        /// <param name="newName"></param>
        protected virtual void OnNameChanged(string newName)
        {         
        }

        public void UpdateHasChildren()
        {
            OnPropertyChanged("HasChildren");
        }

        public IList<ITreeNodeViewModel> GetAllChildren()
        {
            var allChildren = new List<ITreeNodeViewModel>();
            foreach (var child in _children)
            {
                allChildren.Add(child);
                allChildren.AddRange(child.GetAllChildren());
            }
            return allChildren;
        }

        public void ClearAllChildren()
        {
            while (_children.Count > 0)//instead of just using a clear function (for tricky reasons), we used remove one by one.
            {
                _children.RemoveAt(_children.Count - 1);
            }
        }

        #endregion

        private void OnProgramStatusChanged(object sender, ProgramStatusEventArgs args)
        {
            if (args == null || ProgramTreeItemType.PouConfiguration != _type)
            {
                return;
            }

            GetIconFromStatus(args.MessageLevel);
        }

        private void OnHardwareConfigurationChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsVisible");
        }

        /// <summary>
        /// Gets if one of the children is in edit mode
        /// </summary>
        /// <returns></returns>
        private bool IsThereAChildrenInEditMode()
        {
            return GetAllChildren().Any(vm => vm.RenamingMode);
        }

        private void GetIconFromStatus(MessageLevel status)
        {
            if ((MessageLevel.Error == status)
                || (MessageLevel.Fatal == status)
                || (MessageLevel.None == status))
            {
                Icon = GlobalResources.SoMa_nok;
            }
            else if ((MessageLevel.Warning == status)
                     || (MessageLevel.Message == status))
            {
                Icon = GlobalResources.SoMa_warning;
            }
            else if ((MessageLevel.Error != status)
                     && (MessageLevel.Fatal != status)
                     && (MessageLevel.None != status)
                     && (MessageLevel.Warning != status)
                     && (MessageLevel.Message != status))
            {
                Icon = null;
            }
        }

        /// <summary>
        /// Gets the color of the black.
        /// </summary>
        /// <value>
        /// The color of the black.
        /// </value>
        protected static SolidColorBrush BlackColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(191, 0, 0, 0));

        public virtual void UnsubscribeEvent()
        {
            if (ProgramTreeItemType.PouConfiguration== _type)
            {
                SoMachineBasicContext.Instance.ApplicationContext.ProgramStatusChanged
                -= OnProgramStatusChanged;
            }

            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.
            PropertyChanged -= OnHardwareConfigurationChanged;

            foreach (var child in Children)
            {
                child.UnsubscribeEvent();
            }
        }
    }
}
