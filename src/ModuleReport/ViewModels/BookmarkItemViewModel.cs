/*
 * Mirrors a report's bookmark tree as bindable items for a tree view. An item built from a
 * BookmarkNode copies its text, page index and indices and recursively wraps every child node, so
 * one call turns a whole bookmark subtree into view models. An item can also be made from plain
 * text and filled later through AddChild or AddChildren. Selection and expansion state live only
 * here and reach the view through PropertyChanged.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using DevExpress.XtraPrinting;
    
    public class BookmarkItemViewModel : INotifyPropertyChanged
    {
        #region Fields

        bool _isSelected;
        private bool _isExpanded;
        int _pageIndex;
        string _indices;
        string _text;
        /// <summary>
        /// Created once in each constructor and never replaced, so bindings to Children stay
        /// attached; this class only adds items and never removes them.
        /// </summary>
        private readonly ObservableCollection<BookmarkItemViewModel> _children; 
        #endregion

        #region Properties

        public ObservableCollection<BookmarkItemViewModel> Children
        {
            get
            {
               return this._children;
            }
        }
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                this.OnPropertyChanged("Text");
            }
        }

        public int PageIndex
        {
            get
            {
                return _pageIndex;
            }
            set
            {
                _pageIndex = value;
                this.OnPropertyChanged("PageIndex");
            }
        }

        public string Indices
        {
            get
            {
                return _indices;
            }
            set
            {
                _indices = value;
                this.OnPropertyChanged("Indices");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // PropertyChanged is raised only on a real change, so a tree view pushing the same
                // value back does not cause a second notification.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }
        
        public bool IsExpanded
        {
            get 
            {
                return _isExpanded;
            }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        #endregion

        #region Constructor

        public BookmarkItemViewModel(BookmarkNode bookmarkNode)
        {
            // Values are copied at construction, so the item does not follow later changes to the
            // node.
            _text = bookmarkNode.Text;
            _pageIndex = bookmarkNode.PageIndex;
            _indices = bookmarkNode.Indices;
            _isSelected = false;

            _children = new ObservableCollection<BookmarkItemViewModel>();
            if(bookmarkNode.Nodes.Count > 0)
            {
                // Each child constructor recurses the same way, so the whole subtree under the
                // node is wrapped in one call.
                foreach (BookmarkNode childNode in bookmarkNode.Nodes)
                    _children.Add(new BookmarkItemViewModel(childNode));
            }
        }

        /// <summary>
        /// To create a bookmark node.
        /// </summary>
        public BookmarkItemViewModel(string bookmarkText, int pageIndex = 0)
        {
            _text = bookmarkText;
            _pageIndex = pageIndex;
            _indices = string.Empty;
            _isSelected = false;
            // Items built from a node start collapsed, but text-only items start expanded, so a
            // heading shows its children at once.
            _isExpanded = true;

            _children = new ObservableCollection<BookmarkItemViewModel>();
        }
        #endregion

        #region Methods

        public void AddChild(BookmarkItemViewModel bookmarkNode)
        {
            // A null item is ignored rather than added.
            if (null != bookmarkNode)
            {
                this._children.Add(bookmarkNode);
            }
        }
        
        /// <summary>
        /// To add the bookmarks into the sub node 
        /// </summary>
        public void AddChildren(IBookmarkNodeCollection bookmarkNode)
        {
            // Wrapped children are appended after any existing ones; the collection passed in must
            // not be null, because Count is read first.
            if (bookmarkNode.Count > 0)
            {
                foreach (BookmarkNode childNode in bookmarkNode)
                    _children.Add(new BookmarkItemViewModel(childNode));
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
