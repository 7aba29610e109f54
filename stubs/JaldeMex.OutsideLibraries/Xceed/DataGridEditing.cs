// Stand-in for the Xceed data grid (Xceed.Wpf.DataGrid): its rows (DataRow), the content of its
// cells (DataCell: the row's field, edited through the column's cell editor and written back when
// the edition is committed), the cell editors and what begins an edition.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Xceed.Wpf.DataGrid
{
    /// <summary>
    /// What begins the edition of a cell.
    /// </summary>
    [Flags]
    public enum EditTriggers
    {
        None = 0,
        BeginEditCommand = 1,
        ClickOnCurrentCell = 2
    }

    /// <summary>
    /// Handles a change of the selected rows of a grid.
    /// </summary>
    public delegate void DataGridSelectionChangedEventHandler(object sender, DataGridSelectionChangedEventArgs e);

    /// <summary>
    /// The rows added to and removed from the selection of a grid.
    /// </summary>
    public class SelectionInfo
    {
        public SelectionInfo(IList addedItems, IList removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList AddedItems { get; private set; }

        public IList RemovedItems { get; private set; }
    }

    /// <summary>
    /// Tells that the selected rows of a grid changed, and how.
    /// </summary>
    public class DataGridSelectionChangedEventArgs : EventArgs
    {
        public DataGridSelectionChangedEventArgs(SelectionInfo selectionInfo)
        {
            SelectionInfos = new List<SelectionInfo> { selectionInfo };
        }

        public IList<SelectionInfo> SelectionInfos { get; private set; }
    }

    /// <summary>
    /// A row of the grid; its data context is the row's item.
    /// </summary>
    public class DataRow : DataGridRow
    {
        static DataRow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataRow), new FrameworkPropertyMetadata(typeof(DataGridRow)));
        }
    }

    /// <summary>
    /// The editor of a column's cells.
    /// </summary>
    public class CellEditor : DependencyObject
    {
        private static DataTemplate textEditTemplate;

        /// <summary>Gets or sets the template of the editor; its data context is the cell's value.</summary>
        public DataTemplate EditTemplate { get; set; }

        /// <summary>Gets the editor of a cell without one: a text box.</summary>
        internal static DataTemplate TextEditTemplate
        {
            get
            {
                if (textEditTemplate == null)
                {
                    var box = new FrameworkElementFactory(typeof(TextBox));
                    box.SetBinding(TextBox.TextProperty, new CellEditorBindingExtension());
                    textEditTemplate = new DataTemplate { VisualTree = box };
                }

                return textEditTemplate;
            }
        }
    }

    /// <summary>
    /// Binds an editor to the value of the cell it edits.
    /// </summary>
    public class CellEditorBindingExtension : Binding
    {
        public CellEditorBindingExtension()
        {
            Path = new PropertyPath("Content");
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataCell), 1);
            Mode = BindingMode.TwoWay;
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        }
    }

    /// <summary>
    /// The content of a cell: the value of the row's field, shown by the column's template.
    /// </summary>
    public class DataCell : ContentControl
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register("FieldName", typeof(string), typeof(DataCell));

        /// <summary>Gets or sets the field of the row the cell shows.</summary>
        public string FieldName
        {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }

        /// <summary>
        /// Tells whether the field of a row (a path of properties) can be written.
        /// </summary>
        public static bool IsWritable(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path))
            {
                return false;
            }

            var names = path.Split('.');
            var current = item;
            for (var i = 0; current != null && i < names.Length; i++)
            {
                var property = current.GetType().GetProperty(names[i]);
                if (property == null)
                {
                    return false;
                }

                if (i == names.Length - 1)
                {
                    return property.GetSetMethod() != null;
                }

                current = property.GetValue(current);
            }

            return false;
        }

        internal static DataTemplate CreateTemplate(string fieldName, DataTemplate contentTemplate, bool editing)
        {
            var cell = new FrameworkElementFactory(typeof(DataCell));
            cell.SetValue(FieldNameProperty, fieldName);
            cell.SetBinding(ContentProperty, new Binding(fieldName)
            {
                Mode = editing ? BindingMode.TwoWay : BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit
            });
            cell.SetValue(ContentTemplateProperty, contentTemplate);
            return new DataTemplate { VisualTree = cell };
        }

        // Writes the edited value of the cells under an element to their rows' fields.
        internal static void Commit(DependencyObject element)
        {
            if (element == null)
            {
                return;
            }

            var cell = element as DataCell;
            var expression = cell != null ? BindingOperations.GetBindingExpression(cell, ContentProperty) : null;
            if (expression != null)
            {
                expression.UpdateSource();
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                Commit(VisualTreeHelper.GetChild(element, i));
            }
        }
    }

    /// <summary>
    /// The WPF grid drawing the rows, as DataRows.
    /// </summary>
    internal class RowsGrid : System.Windows.Controls.DataGrid
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataRow();
        }
    }
}
