// Stand-in for the Xceed data grid (Xceed.Wpf.DataGrid): a grid of columns named by the field of
// the row they show, drawn with a WPF DataGrid whose rows are DataRows and whose cells each hold a
// DataCell (the field's value, shown through the column's content template, edited by the column's
// cell editor or a text box, and written to the field when the edit is committed; a grid cell keeps
// its DataCell in and out of edit, as its read-only state and colours do).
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

        public DataTemplate TitleTemplate { get; set; }

        /// <summary>Gets or sets the editor of the cells; a text box edits a field without one.</summary>
        public CellEditor CellEditor { get; set; }

        internal DataGridColumn GridColumn { get; private set; }

        internal abstract DataGridColumn CreateColumn();

        /// <summary>Gets the path of the field the cells show, "." for the row itself.</summary>
        internal string Path { get; private set; }

        // A cell holds a DataCell bound to the field (to the row itself without field), shown through the
        // column's content template; in edit, the column's cell editor, or the default one (a text box),
        // edits the cell's value, which goes to the field when the edit is committed (RaiseCellEvent).
        internal DataGridColumn CreateCellColumn(string path)
        {
            Path = path;
            var column = new CellColumn(this);
            GridColumn = column;
            Bind(column);
            return column;
        }

        // A grid cell keeps its DataCell (its read-only state, colours and edit handlers) in and out of edit,
        // each time in a new border (the WPF grid disconnects the element it replaces).
        internal FrameworkElement CellOf(DataGridCell gridCell, bool editing)
        {
            var border = gridCell.Content as Border;
            var cell = border != null && border.Child is DataCell ? (DataCell)border.Child : new DataCell();
            if (border != null)
            {
                border.Child = null;
            }

            cell.SetValue(Cell.ParentColumnProperty, this);
            cell.SetValue(Cell.IsBeingEditedProperty, editing);
            // The edited value stays in the cell until the end of the edit; the binding joins no row's binding group.
            var binding = editing && Path != "." ? new Binding(Path) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.Explicit, BindingGroupName = "DataCell" }
                : new Binding(Path) { Mode = BindingMode.OneWay };
            cell.SetBinding(ContentControl.ContentProperty, binding);
            cell.ContentTemplate = editing ? (CellEditor ?? CellEditor.TextBoxEditor).EditTemplate : CellContentTemplate;
            return new Border { Child = cell };
        }

        internal void Bind(DataGridColumn column)
        {
            BindingOperations.SetBinding(column, DataGridColumn.HeaderProperty, new Binding("Title") { Source = this, TargetNullValue = FieldName });
            BindingOperations.SetBinding(column, DataGridColumn.VisibilityProperty, new Binding("Visible") { Source = this, Converter = new BooleanToVisibilityConverter() });
            BindingOperations.SetBinding(column, DataGridColumn.IsReadOnlyProperty, new Binding("ReadOnly") { Source = this });
            column.HeaderTemplate = TitleTemplate;
        }
    }

    // The WPF grid's column of a column: its cells' DataCell, shown or edited.
    internal class CellColumn : DataGridColumn
    {
        private readonly ColumnBase _column;

        internal CellColumn(ColumnBase column)
        {
            _column = column;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return _column.CellOf(cell, false);
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return _column.CellOf(cell, true);
        }
    }

    /// <summary>
    /// A column showing a field of the row.
    /// </summary>
    public class Column : ColumnBase
    {
        internal override DataGridColumn CreateColumn()
        {
            var column = CreateCellColumn(FieldName);
            column.SortMemberPath = FieldName;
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
            return CreateCellColumn(".");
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
    /// The grid: its rows, its selected row and its columns.
    /// </summary>
    public class DataGridControl : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(DataGridControl));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataGridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly System.Windows.Controls.DataGrid _grid;

        // Set while the edit of a cell clicked once begins (EditTriggers.SingleClick).
        private bool _singleClick;

        // Set while the selected item is being set.
        private bool _selecting;

        public DataGridControl()
        {
            Columns = new ColumnCollection();
            EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell | EditTriggers.ActivationGesture;
            _grid = new RowGrid { AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false };
            _grid.SelectionChanged += (s, e) => RaiseSelectionChanged(e);
            _grid.BeginningEdit += OnBeginningEdit;
            _grid.PreparingCellForEdit += (s, e) => RaiseCellEvent(e.EditingElement, Cell.EditBegunEvent);
            _grid.CellEditEnding += (s, e) => e.Cancel = !RaiseCellEvent(e.EditingElement, Cell.EditEndedEvent, e.EditAction == DataGridEditAction.Commit);
            _grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { Source = this });
            _grid.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("SelectedItem") { Source = this, Mode = BindingMode.TwoWay });
            Columns.CollectionChanged += (s, e) => BuildColumns();
            _grid.PreviewMouseLeftButtonDown += SelectClickedRow;
            Content = _grid;
        }

        public System.Collections.IEnumerable ItemsSource
        {
            get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        // A selection set to the row it already holds, or set again while it is being set (its binding gives the row
        // to its source before the grid holds it, and the source may set it back), is left as it is.
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set
            {
                if (!_selecting && !Equals(value, SelectedItem))
                {
                    _selecting = true;
                    try
                    {
                        SetValue(SelectedItemProperty, value);
                    }
                    finally
                    {
                        _selecting = false;
                    }
                }
            }
        }

        public ColumnCollection Columns { get; set; }

        /// <summary>Gets or sets a value indicating whether the columns are made from the rows' fields (never here).</summary>
        public bool AutoCreateColumns { get; set; }

        /// <summary>Gets or sets how many rows can be selected.</summary>
        public SelectionMode SelectionMode
        {
            get { return _grid.SelectionMode == DataGridSelectionMode.Single ? SelectionMode.Single : SelectionMode.Extended; }
            set { _grid.SelectionMode = value == SelectionMode.Single ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended; }
        }

        /// <summary>Gets the selected rows.</summary>
        public System.Collections.IList SelectedItems
        {
            get { return _grid.SelectedItems; }
        }

        /// <summary>Gets or sets what begins the edit of a cell.</summary>
        public EditTriggers EditTriggers { get; set; }

        /// <summary>Occurs when rows are selected or unselected.</summary>
        public event DataGridSelectionChangedEventHandler SelectionChanged;

        /// <summary>Gets the rows shown.</summary>
        public ItemCollection Items
        {
            get { return _grid.Items; }
        }

        /// <summary>Gets or sets the index of the selected row, -1 for none.</summary>
        public int SelectedIndex
        {
            get { return _grid.SelectedIndex; }
            set { _grid.SelectedIndex = value; }
        }

        public IList<ColumnBase> VisibleColumns
        {
            get { return Columns.Where(c => c.Visible).ToList(); }
        }

        /// <summary>Scrolls the grid until the row of an item shows.</summary>
        public void BringItemIntoView(object item)
        {
            _grid.ScrollIntoView(item);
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
                var cell = FindCell(e.OriginalSource as DependencyObject);
                if (cell != null && (EditTriggers & EditTriggers.SingleClick) != 0)
                {
                    Dispatcher.BeginInvoke((System.Action)(() => { _singleClick = true; cell.BeginEdit(); _singleClick = false; }), System.Windows.Threading.DispatcherPriority.Input);
                }
            }
        }

        private static Cell FindCell(DependencyObject element)
        {
            while (element is System.Windows.Media.Visual && !(element is Cell))
            {
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }

            return element as Cell;
        }

        // An edit begins only by a trigger the grid allows, and never on a read-only cell or row.
        private void OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            var cell = CellOf(e.Column.GetCellContent(e.Row));
            var trigger = _singleClick || e.EditingEventArgs is System.Windows.Input.MouseButtonEventArgs ? EditTriggers.ClickOnCurrentCell | EditTriggers.SingleClick
                : e.EditingEventArgs is System.Windows.Input.KeyEventArgs && ((System.Windows.Input.KeyEventArgs)e.EditingEventArgs).Key == System.Windows.Input.Key.F2 ? EditTriggers.BeginEditCommand
                : e.EditingEventArgs != null ? EditTriggers.ActivationGesture : EditTriggers.BeginEditCommand;
            var column = Columns.FirstOrDefault(c => c.GridColumn == e.Column);
            e.Cancel = (EditTriggers & trigger) == 0 || (cell != null && cell.ReadOnly) || (e.Row is DataRow && ((DataRow)e.Row).ReadOnly)
                || column == null || !IsWritable(e.Row.Item, column.Path);
        }

        // A field is edited only when its property can be set: the row itself, or a property without setter, can't.
        private static bool IsWritable(object item, string path)
        {
            var names = path == "." ? new string[0] : path.Split('.');
            for (var i = 0; i < names.Length && item != null; i++)
            {
                var property = System.ComponentModel.TypeDescriptor.GetProperties(item)[names[i]];
                if (property == null || i == names.Length - 1)
                {
                    return property != null && !property.IsReadOnly;
                }

                item = property.GetValue(item);
            }

            return false;
        }

        // The element of a column's grid cell is the border holding its DataCell.
        private static Cell CellOf(FrameworkElement element)
        {
            return element is Border ? ((Border)element).Child as Cell : null;
        }

        // An edit committed writes the cell's value to the field, once, before its end is told; a text the field's
        // type can't read (letters in a number) never reaches it: the cell keeps the field's value. A value the
        // binding still refuses keeps the edit going, the cell in error, until mended or cancelled.
        private static bool RaiseCellEvent(FrameworkElement element, RoutedEvent routedEvent, bool commit = false)
        {
            var cell = CellOf(element);
            if (cell != null)
            {
                var value = BindingOperations.GetBindingExpression(cell, ContentControl.ContentProperty);
                if (commit && value != null && value.Status != BindingStatus.Detached && CanRead(value, cell.Content as string))
                {
                    value.UpdateSource();
                    if (value.HasError)
                    {
                        return false;
                    }
                }

                cell.RaiseEvent(new RoutedEventArgs(routedEvent, cell));
            }

            return true;
        }

        // Tells whether the type of the field a binding writes reads a text.
        private static bool CanRead(BindingExpression value, string text)
        {
            var property = text == null || value.ResolvedSource == null ? null
                : System.ComponentModel.TypeDescriptor.GetProperties(value.ResolvedSource)[value.ResolvedSourcePropertyName];
            return property == null || property.PropertyType.IsAssignableFrom(typeof(string)) || property.Converter.IsValid(text);
        }

        private void RaiseSelectionChanged(SelectionChangedEventArgs e)
        {
            var handler = SelectionChanged;
            if (handler != null && e.OriginalSource == _grid)
            {
                var info = new SelectionInfo(e.AddedItems.Cast<object>().ToList(), e.RemovedItems.Cast<object>().ToList());
                handler(this, new DataGridSelectionChangedEventArgs(new List<SelectionInfo> { info }));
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

    /// <summary>
    /// What begins the edit of a cell.
    /// </summary>
    [System.Flags]
    public enum EditTriggers
    {
        None = 0,
        BeginEditCommand = 1,
        ClickOnCurrentCell = 2,
        SingleClick = 4,
        ActivationGesture = 8
    }

    /// <summary>
    /// The rows selected and unselected by a change of selection.
    /// </summary>
    public class SelectionInfo
    {
        public SelectionInfo(IList<object> addedItems, IList<object> removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList<object> AddedItems { get; private set; }

        public IList<object> RemovedItems { get; private set; }
    }

    /// <summary>
    /// The changes of a grid's selection.
    /// </summary>
    public class DataGridSelectionChangedEventArgs : System.EventArgs
    {
        public DataGridSelectionChangedEventArgs(IList<SelectionInfo> selectionInfos)
        {
            SelectionInfos = selectionInfos;
        }

        public IList<SelectionInfo> SelectionInfos { get; private set; }
    }

    public delegate void DataGridSelectionChangedEventHandler(object sender, DataGridSelectionChangedEventArgs e);

    /// <summary>
    /// A row of the grid, which may be made read-only.
    /// </summary>
    public class DataRow : DataGridRow
    {
        public bool ReadOnly { get; set; }
    }

    // The WPF grid drawing the rows as DataRows.
    internal class RowGrid : System.Windows.Controls.DataGrid
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataRow();
        }
    }

    /// <summary>
    /// A cell: the value of its column's field in a row; it tells its edits.
    /// </summary>
    public class Cell : ContentControl
    {
        public static readonly DependencyProperty ParentColumnProperty = DependencyProperty.Register("ParentColumn", typeof(ColumnBase), typeof(Cell));
        public static readonly DependencyProperty IsBeingEditedProperty = DependencyProperty.Register("IsBeingEdited", typeof(bool), typeof(Cell));
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register("ReadOnly", typeof(bool), typeof(Cell));
        public static readonly RoutedEvent EditBegunEvent = EventManager.RegisterRoutedEvent("EditBegun", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));
        public static readonly RoutedEvent EditEndedEvent = EventManager.RegisterRoutedEvent("EditEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));

        // A cell draws its background (which the grid's behaviours colour) under its content; it takes no
        // theme style (a content control's, which would replace this template).
        static Cell()
        {
            OverridesDefaultStyleProperty.OverrideMetadata(typeof(Cell), new FrameworkPropertyMetadata(true));
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            TemplateProperty.OverrideMetadata(typeof(Cell), new FrameworkPropertyMetadata(new ControlTemplate(typeof(Cell)) { VisualTree = border }));
        }

        public event RoutedEventHandler EditBegun
        {
            add { AddHandler(EditBegunEvent, value); }
            remove { RemoveHandler(EditBegunEvent, value); }
        }

        public event RoutedEventHandler EditEnded
        {
            add { AddHandler(EditEndedEvent, value); }
            remove { RemoveHandler(EditEndedEvent, value); }
        }

        public ColumnBase ParentColumn
        {
            get { return (ColumnBase)GetValue(ParentColumnProperty); }
        }

        public string FieldName
        {
            get { return ParentColumn != null ? ParentColumn.FieldName ?? string.Empty : string.Empty; }
        }

        public bool IsBeingEdited
        {
            get { return (bool)GetValue(IsBeingEditedProperty); }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        public DataRow ParentRow
        {
            get { return FindAncestor<DataRow>(); }
        }

        /// <summary>Makes this cell the current one of its grid and begins its edit.</summary>
        public void BeginEdit()
        {
            var row = ParentRow;
            var grid = FindAncestor<System.Windows.Controls.DataGrid>();
            if (row != null && grid != null && ParentColumn != null && ParentColumn.GridColumn != null)
            {
                grid.CurrentCell = new DataGridCellInfo(row.Item, ParentColumn.GridColumn);
                grid.BeginEdit();
            }
        }

        private T FindAncestor<T>() where T : DependencyObject
        {
            DependencyObject element = this;
            while (element != null && !(element is T))
            {
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }

            return (T)element;
        }
    }

    /// <summary>
    /// A cell of a data row.
    /// </summary>
    public class DataCell : Cell
    {
    }
}
