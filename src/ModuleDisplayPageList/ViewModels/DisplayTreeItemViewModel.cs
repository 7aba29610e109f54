/*
 * View model for one node of the display page tree: a page, the application, the display, a footer
 * button R1 to R4, a function key F1 or F2, or a user label language. Each constructor ties the
 * node to its source (a page, a button text property, a language or the global display status) and
 * subscribes to that source's change events, so that the node's Name, ToolTipText and DisplayIcon
 * follow it. In the other direction, the Name setter writes an edited name back to whichever
 * source matches the node's type. A parent node keeps its Children in step with a list of pages
 * through SetPagesChildren, which builds nodes with the factory registered for each page's
 * template.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.DisplayImages.Bitmap;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels
{
    /// <summary>
    /// Nodes form a tree through Children; enabling, expanding and rename mode all look at a node's
    /// children.
    /// </summary>
    public class DisplayTreeItemViewModel : ViewModelBase
    {
        public const string LeftFixedTextPropertyName   = "LeftFixedText";
		public const string ToolTipTextPropertyName     = "ToolTipText";
        public const string RightFixedTextPropertyName  = "RightFixedText";
        /// <summary>
        /// Maximum name lengths returned by TextMaxLength: 9 characters for footer buttons and 7
        /// for every type except languages, which get 10.
        /// </summary>
        private const int OtherTypeTextSize  = 7;
        private const int ButtonTypeTextSize = 9;

        //--Private fields ------
        private readonly ObservableCollection<DisplayTreeItemViewModel> _children;
        /// <summary>
        /// Every constructor overwrites this default with the type it is given or with the owner
        /// type of the button property.
        /// </summary>
        private ApplicationOwnerType _type = ApplicationOwnerType.Page;
        private bool _isExpanded = true;
        private bool _isEnabled = true;
        private ButtonTextProperty _buttonTextProperty;
        private bool _isVisible = true;
        private bool _isEditable = false;
        private string _leftFixedText = null;
        private string _name = null;
        private string _toolTipText = null;
        private string _rightFixedText = null;
        private bool _isSelectedPage = false;
        private DisplayPage _page = null;
        private Image _icon;
        private bool _renamingMode;

        //--Constructors --------
        public DisplayTreeItemViewModel(ButtonTextProperty buttonTextProperty, string name, DisplayPage page)
        {
            if (buttonTextProperty == null)
            {
                throw new ArgumentNullException("buttonTextProperty");
            }

            // The Id is a fresh Guid for each node, whatever page it is built from, so two nodes
            // for the same page still have different Ids.
            Id = Guid.NewGuid();

            DisplayIcon = null;
            IsEditable = true;

            _buttonTextProperty = buttonTextProperty;
            _name = name;
            _children = new ObservableCollection<DisplayTreeItemViewModel>();
            _type = _buttonTextProperty.OwnerType;
            _page = page;
            _buttonTextProperty.PropertyChanged += OnButtonTextPropertyPropertyChanged;
        }


        public DisplayTreeItemViewModel(string name, ApplicationOwnerType type) : this(name, type, null)
        {
			
        }

        /// <summary>
        /// Builds a plain node. Only Application nodes subscribe to the global display status,
        /// which drives their icon through OnDisplayStatusChanged.
        /// </summary>
        public DisplayTreeItemViewModel(string name, ApplicationOwnerType type, DisplayPage page)
        {
            Id = Guid.NewGuid();

            DisplayIcon = null;

            _name = name;
            _children = new ObservableCollection<DisplayTreeItemViewModel>();
            _type = type;
            _page = page;
            if (_type == ApplicationOwnerType.Application)
            {
                SoMachineBasicContext.Instance.ApplicationContext.DisplayStatusChanged += OnDisplayStatusChanged;
            }
           
        }

        /// <summary>
        /// Builds a page node named after the page's localized name, with the page's application
        /// owner as its type. It then follows the page's Changed event and picks an icon for
        /// template pages.
        /// </summary>
        public DisplayTreeItemViewModel(DisplayPage page) : this(page.LocalizedPageName, page.ApplicationOwner)
        {
            _page = page;
            if (_page == null)
            {
                return;
            }

            _page.Changed += OnPageChanged;

            TemplateType templateType;
            // Mix pages take the Numeric template's icon and BarGraph pages take the Graphic
            // template's icon; every other template uses its own kind.
            if (_page.TemplateId == TemplateType.Z5PAGE_Mix)
            {
                templateType = TemplateType.Z5PAGE_Numeric;
            }
            else if (_page.TemplateId == TemplateType.Z5PAGE_BarGraph)
            {
                templateType = TemplateType.Z5PAGE_Graphic;
            }
            else
            {
                templateType = _page.TemplateId;
            }

            // The template kinds are read under several names: the icon is the one of the first name that has one.
            DisplayIcon = _page.IsTemplate ? (Bitmap)Enum.GetNames(typeof(TemplateType)).Where(n => Enum.Parse(typeof(TemplateType), n).Equals(templateType))
                .Select(n => Library.ResourceManager.GetObject("DisplayIcon_" + n)).FirstOrDefault(o => o != null) : null;

            // Only nodes of type Page whose page is not read-only can be renamed, which makes
            // UserPage, Application and other owners read-only in the tree.
            IsEditable = _type == ApplicationOwnerType.Page && !page.IsReadOnly;
        }

        public bool IsReadOnly
        {
			get
            {
                // A node with no page counts as read-only, as do the button, F1/F2 and language
                // nodes built without one.
                return _page == null || _page.IsReadOnly;
            }
        }

		/// <summary>
		/// Builds a language node. Its name follows the language's Name, its right-hand label shows
		/// the visible code in parentheses and its tooltip shows the full language name.
		/// </summary>
		public DisplayTreeItemViewModel(UserLabelLanguageViewModel language) : this(language.Name, ApplicationOwnerType.Language)
	    {
	        Language = language;
	        Language.PropertyChanged += OnLanguagePropertyChanged;
	        LeftFixedText = null;
	        RightFixedText = string.Format("({0})",Language.VisibleCode);
            ToolTipText = Language.FullName;
	        IsEditable = true;
		}

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (_isEnabled == value)
                {
                    return;
                }

                _isEnabled = value;
                OnPropertyChanged("IsEnabled");

                // The change cascades down the tree because each child's setter repeats this step.
                // A child that already holds the new value returns early, so its own subtree is
                // left as it is.
                Children.ToList().ForEach(item => item.IsEnabled = value);
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Gets the unique identifier of this tree item.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the child items of this tree item.
        /// </summary>
        public ObservableCollection<DisplayTreeItemViewModel> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tree item is currently selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelectedPage;
            }
            set
            {
                if (_isSelectedPage == value)
                {
                    return;
                }

                _isSelectedPage = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tree item is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }

                // While this node or any direct child is in rename mode, expand and collapse
                // requests are dropped with no notification, so the node being edited stays in
                // place.
                if (!RenamingMode && !IsThereAChildrenInEditMode())
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                _isEditable = value;
                OnPropertyChanged("IsEditable");
            }
        }

        public int TextMaxLength
        {
            get
            {
                // Example: a ButtonR3 node allows 9 characters, an F1 node 7 and a Language node
                // 10.
                if (_type == ApplicationOwnerType.Language)
                {
                    return 10;
                }

                return IsButtonType(_type) ? ButtonTypeTextSize : OtherTypeTextSize;
            }
        }

		public DisplayPage Page
		{
			get { return _page; }
		}

        /// <summary>
        /// Raised before a page is renamed; the renaming can be cancelled
        /// </summary>
        public event EventHandler<PropertyChangingCancelEventArgs> Renaming;

        public string LeftFixedText
        {
            get
            {
                return _leftFixedText;
            }
            set
            {
                _leftFixedText = value;
                OnPropertyChanged(LeftFixedTextPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the name of the tree item.
        /// </summary>
        public string Name
        {
			get
            {
                return _name;
            }
			set
            {
                if (_name == value)
                {
                    return;
                }   
                
                // When the functional level is at or below Minimum, the ASCII check below runs
                // with forced conversion.
                bool forcedAsciiConversion = DisplayPageListPresenter.CurrentFunctionalLevel <= FunctionalLevel.Minimum;

                switch (_type)
                {
                    // For user pages the new name goes to the page, not to _name. The page's
                    // Changed event later copies PageName back into _name through OnPageChanged,
                    // provided the node was built from that page.
                    case ApplicationOwnerType.UserPage:

                        // The old name is read before any change so that the rename event can
                        // carry both names.
                        string oldName = _page.PageName;

                        bool cancel = false;
                        if (Renaming != null)
                        {
                            PropertyChangingCancelEventArgs e = new PropertyChangingCancelEventArgs(value);
                            Renaming(this, e);
                            cancel = e.Cancel;
                        }

                        // Subscribers of Renaming can veto the rename. When they do, nothing is
                        // published, the page keeps its name, and the Name notification below
                        // makes the view re-read the old name.
                        if (!cancel)
                        {
                            PresenterHelper.Publish<PageRenamedEvent, PageRenamedEventArgs>(new PageRenamedEventArgs
                            {
                                OldName = oldName,
                                NewName = value
                            });
                            _page.PageName = value;
                        }
                        
                        break;
                    case ApplicationOwnerType.ButtonR1:
                    case ApplicationOwnerType.ButtonR2:
                    case ApplicationOwnerType.ButtonR3:
                    case ApplicationOwnerType.ButtonR4:
                        // Only a result of -1 lets the text through; otherwise _name and the
                        // button property keep their old text.
                        if (AsciiExtension.IsSerializable(value, forcedAsciiConversion) == -1)
                        {
                            _name = value;
                            _buttonTextProperty.Value = value;
                        }
                        break;
                    case ApplicationOwnerType.F1:
                        if (AsciiExtension.IsSerializable(value, forcedAsciiConversion) == -1)
                        {
                            _name = value;
                            DisplayEditorPresenter.GeneralParameters.F1Key = value;
                        }
                        break;
                    case ApplicationOwnerType.F2:
                        if (AsciiExtension.IsSerializable(value, forcedAsciiConversion) == -1)
                        {
                            _name = value;
                            DisplayEditorPresenter.GeneralParameters.F2Key = value;
                        }
                        break;
                    // Language names are stored without the ASCII check. Language.Name then raises
                    // its own change, which OnLanguagePropertyChanged turns into a second Name
                    // notification.
                    case ApplicationOwnerType.Language:
                        _name = value;
                        Language.Name = value;
                        break;
                }

                // Raised for every type, including those not handled in the switch and rejected
                // values, so a bound editor always falls back to the stored name.
                OnPropertyChanged("Name");
            }
        }

		public string ToolTipText
		{
			get
			{
			    return _toolTipText;
			}
			set
			{
			    _toolTipText = value;
				OnPropertyChanged(ToolTipTextPropertyName);
			}
		}

		public string RightFixedText
        {
            get
            {
                return _rightFixedText;
            }
            set
            {
                _rightFixedText = value;
                OnPropertyChanged(RightFixedTextPropertyName);
            }
        }

        public ApplicationOwnerType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                if (_page != null)
                {
                    // Editability is recomputed only for nodes that have a page; other nodes keep
                    // their current IsEditable whatever type they are given.
                    IsEditable = _type == ApplicationOwnerType.Page && !_page.IsReadOnly;
                }
            }
        }

        public Image DisplayIcon
        {
            get
            {
                return _icon;
            }
            set
            {
                if (_icon == value) { return; }
                _icon = value;
                OnPropertyChanged("DisplayIcon");
            }
        }

        /// <summary>
        /// Gets or sets whether the element is in a mode that is subject to key press validation, such as rename mode.
        /// </summary>
        public bool RenamingMode
        {
            get
            {
                return _renamingMode;
            }

            set
            {
                if (_renamingMode == value)
                {
                    return;
                }
                _renamingMode = value;
                OnPropertyChanged("RenamingMode");
            }
        }

        public UserLabelLanguageViewModel Language { get; private set; }

		private void OnButtonTextPropertyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
			// Only changes to text validity matter here; other property changes of the button text
			// are ignored.
			if (e.PropertyName != "IsTextValid")
			{
				return;
			}

			ButtonTextProperty property = sender as ButtonTextProperty;
            if (property.IsTextValid)
			{
				// Valid text clears any status icon and shows the button text as the tooltip.
				ToolTipText = property.Value;
                DisplayIcon = null;
                return;
            }

			bool isError = true;

			// The icon reflects the most severe level present: Error first, then Warning, then
			// Information.
			IEnumerable<DeviceMessageLevel> currentMessageLevel = property.Messages.Select(item => item.Level);

			if (currentMessageLevel.Contains(DeviceMessageLevel.Error))
			{
                SetIconFromStatus(DeviceMessageLevel.Error); 
			}
			else if (currentMessageLevel.Contains(DeviceMessageLevel.Warning))
			{
                SetIconFromStatus(DeviceMessageLevel.Warning);
			}
			else
			{
                // With only information messages the icon is cleared and the tooltip keeps its
                // previous text.
                SetIconFromStatus(DeviceMessageLevel.Information);
				isError = false;
			}

            // For errors or warnings the tooltip lists every message, one per line.
            if (isError)
            {
                var sbToolTip = new StringBuilder();
                
                property.Messages.ToList().ForEach(item => sbToolTip.AppendLine(item.MessageContent));
                
                ToolTipText = sbToolTip.ToString();
            }
		}
        
        /// <summary>
		/// Called when the display status is changing.
		/// Need to refresh the icons.
		/// </summary>
		private void OnDisplayStatusChanged(object sender, DisplayStatusEventArgs args)
		{

			if (args == null)
			{
				return;
			}

			// This handler is registered only for Application nodes. The type is checked again
			// because the Type setter can change it after registration.
			if (_type == ApplicationOwnerType.Application)
			{
			    SetIconFromStatus(args.MessageLevel);
			}
        }


	    private void OnLanguagePropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
	        UserLabelLanguageViewModel property = sender as UserLabelLanguageViewModel;
	        if (property == null)
	        {
	            return;
	        }

	        // Only a name change is copied, and it is copied straight into _name so that the Name
	        // setter's write-back to Language does not run again.
	        if (e.PropertyName != "Name")
	        {
	            return;
	        }

	        _name = property.Name;
	        OnPropertyChanged("Name");

	    }

        private void OnPageChanged(object sender, PropertyChangedEventArgs e)
        {
            // Alarm visualisation pages keep the name given at construction. For other pages the
            // node re-reads PageName and asks the view to refresh the name and the icon.
            if (!(_page is AlarmVizuPage))
			{
				_name = _page.PageName;
				OnPropertyChanged("Name");
				OnPropertyChanged("DisplayIcon");
			}
        }

		private static bool IsButtonType(ApplicationOwnerType type)
        {
            switch (type)
            {
                case ApplicationOwnerType.ButtonR1:
                case ApplicationOwnerType.ButtonR2:
                case ApplicationOwnerType.ButtonR3:
                case ApplicationOwnerType.ButtonR4:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds the tree node for one footer button of a page. The button text comes from the
        /// footer at element index 1 of the page, and the box from the page's footer seen as an
        /// EmptyTemplate.
        /// </summary>
        internal static DisplayTreeItemViewModel CreateDisplayTreeViewModelForButton(ApplicationOwnerType buttonType, DisplayPage page)
        {
            // Throws ArgumentException for any type other than ButtonR1 to ButtonR4.
            if (!IsButtonType(buttonType))
            {
                throw new ArgumentException(@"The ApplicationOwnerType must correspond to a button", "buttonType");   
            }

            FooterViewModel footer = page.Elements[1] as FooterViewModel;
            ButtonTextProperty property = null;
            ContentBoxViewModel box = null;
            switch (buttonType)
            {
                case ApplicationOwnerType.ButtonR1:
                    property = footer.R1TextProperty as ButtonTextProperty;
					box = (page as EmptyTemplate).Footer._r1ButtonViewModel;
                    break;
                case ApplicationOwnerType.ButtonR2:
                    property = footer.R2TextProperty as ButtonTextProperty;
					box = (page as EmptyTemplate).Footer._r2ButtonViewModel;
					break;
                case ApplicationOwnerType.ButtonR3:
                    property = footer.R3TextProperty as ButtonTextProperty;
					box = (page as EmptyTemplate).Footer._r3ButtonViewModel;
					break;
                case ApplicationOwnerType.ButtonR4:
                    property = footer.R4TextProperty as ButtonTextProperty;
					box = (page as EmptyTemplate).Footer._r4ButtonViewModel;
					break;
            }

            // An empty or null button text falls back to the text shown in the button's box, so
            // the node never starts out with an empty property value when the box has text.
            string name = !string.IsNullOrEmpty(property.Value) ? property.Value : box.DisplayedText;
            return new DisplayTreeItemViewModel(property, name, page);
        }

        public void SetPagesChildren(IEnumerable<DisplayPage> pages)
        {
            //Check if parameter has changed comparing to Children collection
            IList<DisplayPage> tmpCollection = pages as IList<DisplayPage> ?? pages.ToList();
            // A Display node with no pages shows the two function keys instead. Its children are
            // replaced by an F1 node and an F2 node, and the method returns without syncing pages.
            if (tmpCollection.Count == 0 && Type == ApplicationOwnerType.Display)
			{
				// An empty key text falls back to the localized default label for that key.
				string f1Key = string.IsNullOrEmpty(DisplayEditorPresenter.GeneralParameters.F1Key) ? LocalizationResources.Display_F1_Button : DisplayEditorPresenter.GeneralParameters.F1Key;
				string f2Key = string.IsNullOrEmpty(DisplayEditorPresenter.GeneralParameters.F2Key) ? LocalizationResources.Display_F2_Button : DisplayEditorPresenter.GeneralParameters.F2Key;

                Children.Clear();
				Children.Add(new DisplayTreeItemViewModel(f1Key, ApplicationOwnerType.F1));
				Children.Add(new DisplayTreeItemViewModel(f2Key, ApplicationOwnerType.F2));
                return;
            }

            // This is a query over Children and is re-evaluated each time it is used, so it
            // reflects the children as they are at that moment.
            IEnumerable<DisplayPage> treeViewItemPages =  Children.Select(c => c.Page);

            IEnumerable<DisplayPage> addedPages = new Collection<DisplayPage>();

            if (treeViewItemPages != null)
            {
                addedPages = pages.Where(p => !treeViewItemPages.Contains(p));
            }

            foreach (var child in addedPages)
            {
                // Each new page is built by the factory for its template id; pages whose template
                // has no factory get no node.
                IDisplayPageTreeItemViewModelFactory factory = DisplayPageTreeItemFactoryManager.Instance.GetFactory(child.TemplateId);
                if (factory != null)
                {
                    var result =  factory.Create(child);
                    Children.Add(result);
                }
            }

            // Removes every child whose page is no longer in the list. This includes the F1/F2
            // nodes, whose page is null, once the list stops being empty.
            var itemsToDelete = Children.ToList().Where(c => !pages.Contains(c.Page)).ToList();
            
            foreach (var item in itemsToDelete)
            {
                Children.Remove(item);
            }
            
            //check if pages has changed
            foreach (var page in treeViewItemPages)
            {
                // Matching is by PageGuid, and SingleOrDefault throws if two children share the
                // same guid.
                var treeItem = Children.SingleOrDefault(item => item.Page.PageGuid == page.PageGuid);

                if (treeItem != null)
                {
                    var factory = DisplayPageTreeItemFactoryManager.Instance.GetFactory(page.TemplateId);

                    // Nodes that fail their factory's consistency check are repaired in place
                    // rather than rebuilt.
                    if (!factory.CheckNode(treeItem))
                    {
                        factory.RepairNode(treeItem);
                    }
                }
            }
        }

        internal void ChooseToEnableRenamingMode()
        {
            // Only editable nodes enter rename mode; on any other node this call switches rename
            // mode off.
            RenamingMode = _isEditable;
        }
        
        internal void InsertOrAddChildNode(int index, DisplayTreeItemViewModel childNode)
        {
            // A negative index throws InvalidOperationException.
            if(index < 0)
            {
                throw new InvalidOperationException("Cannot insert a childNode with a negative index !");
            }

            // An index past the end appends instead of throwing. Example: with 3 children, index 5
            // adds the node at position 3, and index 3 inserts at that same position.
            if(index > Children.Count)
            {
                Children.Add(childNode);
                return;
            }

            Children.Insert(index, childNode);
        }

        private bool IsThereAChildrenInEditMode()
        {
            // Only direct children are checked, not deeper descendants.
            return Children.Any(vm => vm.RenamingMode);
        }

        /// <summary>
        /// Maps a message level to the node icon: Error gives the not-OK icon, Warning gives the
        /// warning icon, and any other level clears the icon.
        /// </summary>
        private void SetIconFromStatus(DeviceMessageLevel status)
        {
            if (status == DeviceMessageLevel.Error)
            {
                DisplayIcon = GlobalResources.SoMa_nok;
            }
            else if (status == DeviceMessageLevel.Warning)
            {
                DisplayIcon = GlobalResources.SoMa_warning; 
            }
            else
            {
                DisplayIcon = null; 
            }
        }
    }
}
