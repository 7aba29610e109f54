// Stand-in for the Xceed WPF data grid: a column of the grid, shown on the field FieldName of the items.
using System;
using System.Windows;

namespace Xceed.Wpf.DataGrid
{
    public abstract class ColumnBase : DependencyObject
    {
        private bool _visible = true;

        public event EventHandler VisibleChanged;

        public string FieldName { get; set; }

        public object Title { get; set; }

        public DataTemplate TitleTemplate { get; set; }

        public DataTemplate CellContentTemplate { get; set; }

        public bool Visible
        {
            get { return this._visible; }
            set
            {
                if (this._visible != value)
                {
                    this._visible = value;
                    if (this.VisibleChanged != null)
                    {
                        this.VisibleChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}
