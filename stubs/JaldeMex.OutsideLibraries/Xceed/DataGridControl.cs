// Stand-in for the Xceed data grid (Xceed.Wpf.DataGrid): a grid of columns named by the field of
// the row they show, drawn with a WPF DataGrid.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

[assembly: System.Windows.Markup.XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    /// <summary>
    /// The width of a column, read and written as a number of pixels.
    /// </summary>
    public struct ColumnWidth
    {
        private readonly double _value;

        public ColumnWidth(double value)
        {
            _value = value;
        }

        public static implicit operator ColumnWidth(double value)
        {
            return new ColumnWidth(value);
        }

        public static explicit operator double(ColumnWidth width)
        {
            return width._value;
        }
    }

    /// <summary>
    /// A column: the field it shows, its title, whether it shows and its width.
    /// </summary>
    public abstract class ColumnBase : DependencyObject
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(object), typeof(ColumnBase));
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnBase), new PropertyMetadata(true));
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register("ReadOnly", typeof(bool), typeof(ColumnBase));

        protected ColumnBase()
        {
            Width = 100d;
            MinWidth = 20d;
        }

        public string FieldName { get; set; }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        public ColumnWidth Width { get; set; }

        public double MinWidth { get; set; }

        public int Index { get; internal set; }

        public DataTemplate CellContentTemplate { get; set; }

        internal abstract DataGridColumn CreateColumn();

        internal void Bind(DataGridColumn column)
        {
            BindingOperations.SetBinding(column, DataGridColumn.HeaderProperty, new Binding("Title") { Source = this, TargetNullValue = FieldName });
            BindingOperations.SetBinding(column, DataGridColumn.VisibilityProperty, new Binding("Visible") { Source = this, Converter = new BooleanToVisibilityConverter() });
            BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, new Binding("ReadOnly") { Source = this });
        }
    }

    /// <summary>
    /// A column showing a field of the row.
    /// </summary>
    public class Column : ColumnBase
    {
        internal override DataGridColumn CreateColumn()
        {
            DataGridColumn column;
            if (CellContentTemplate != null)
            {
                column = new DataGridTemplateColumn { CellTemplate = CellContentTemplate };
            }
            else
            {
                column = new DataGridTextColumn { Binding = new Binding(FieldName) };
            }

            column.SortMemberPath = FieldName;
            Bind(column);
            return column;
        }
    }

    /// <summary>
    /// A column showing content that is no field of the row.
    /// </summary>
    public class UnboundColumn : Column
    {
        internal override DataGridColumn CreateColumn()
        {
            var column = new DataGridTemplateColumn { CellTemplate = CellContentTemplate };
            Bind(column);
            return column;
        }
    }

    /// <summary>
    /// The columns of a grid, also found by field name.
    /// </summary>
    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        public ColumnBase this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }
    }

    /// <summary>
    /// Tells that the selected rows of a grid changed; the grid's SelectedItems holds them.
    /// </summary>
    public class DataGridSelectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The grid: its rows, its selected row and its columns.
    /// </summary>
    public class DataGridControl : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(DataGridControl));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataGridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly System.Windows.Controls.DataGrid _grid;

        public DataGridControl()
        {
            Columns = new ColumnCollection();
            _grid = new System.Windows.Controls.DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false };
            _grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { Source = this });
            _grid.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("SelectedItem") { Source = this, Mode = BindingMode.TwoWay });
            Columns.CollectionChanged += (s, e) => BuildColumns();
            _grid.PreviewMouseLeftButtonDown += SelectClickedRow;
            _grid.SelectionChanged += (s, e) =>
            {
                var handler = SelectionChanged;
                if (handler != null)
                {
                    handler(this, new DataGridSelectionChangedEventArgs());
                }
            };
            Content = _grid;
        }

        /// <summary>
        /// Occurs when the selected rows change.
        /// </summary>
        public event EventHandler<DataGridSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// Gets or sets the index of the selected row, -1 for none.
        /// </summary>
        public int SelectedIndex
        {
            get { return _grid.SelectedIndex; }
            set { _grid.SelectedIndex = value; }
        }

        /// <summary>
        /// Gets the selected rows.
        /// </summary>
        public System.Collections.IList SelectedItems
        {
            get { return _grid.SelectedItems; }
        }

        public System.Collections.IEnumerable ItemsSource
        {
            get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public ColumnCollection Columns { get; set; }

        public IList<ColumnBase> VisibleColumns
        {
            get { return Columns.Where(c => c.Visible).ToList(); }
        }

        public void EndEdit()
        {
            _grid.CommitEdit(DataGridEditingUnit.Row, true);
        }

        public void CancelEdit()
        {
            _grid.CancelEdit(DataGridEditingUnit.Row);
        }

        // A click anywhere in a row, a button of a cell included, selects the row first.
        private void SelectClickedRow(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as DependencyObject;
            while (element != null && !(element is DataGridRow))
            {
                element = element is System.Windows.Media.Visual ? System.Windows.Media.VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }

            if (element != null)
            {
                SelectedItem = ((DataGridRow)element).Item;
            }
        }

        private void BuildColumns()
        {
            _grid.Columns.Clear();
            for (var i = 0; i < Columns.Count; i++)
            {
                Columns[i].Index = i;
                _grid.Columns.Add(Columns[i].CreateColumn());
            }
        }
    }
}
