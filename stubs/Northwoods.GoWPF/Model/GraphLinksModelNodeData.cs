// Stands in for GoXam's GraphLinksModelNodeData<NodeKey>: a node's key, category and location.
using System.Windows;

namespace Northwoods.GoXam.Model
{
    /// <summary>
    /// Key and Category raise a change on every set, even an equal one; Location only when it
    /// differs.
    /// </summary>
    public class GraphLinksModelNodeData<NodeKey> : ModelDataBase, INodeData
    {
        private NodeKey _key;
        private string _category;
        private Point _location;

        public NodeKey Key
        {
            get { return this._key; }
            set { var old = this._key; this._key = value; this.RaisePropertyChanged("Key", old, value); }
        }

        public string Category
        {
            get { return this._category; }
            set { var old = this._category; this._category = value; this.RaisePropertyChanged("Category", old, value); }
        }

        public Point Location
        {
            get { return this._location; }
            set
            {
                if (this._location != value)
                {
                    var old = this._location;
                    this._location = value;
                    this.RaisePropertyChanged("Location", old, value);
                }
            }
        }

        object INodeData.Key
        {
            get { return this._key; }
        }
    }
}
