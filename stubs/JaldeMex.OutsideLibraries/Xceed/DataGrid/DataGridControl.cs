// Stand-in for the Xceed WPF data grid (http://schemas.xceed.com/wpf/xaml/datagrid): the grid control,
// a list view whose grid view shows one column per visible Xceed column (the cell of each being a
// DataCell on the item's field), with the edit triggers and the end/cancel of the current edit.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    public class DataGridControl : ListView
    {
        private readonly GridView _gridView = new GridView();

        public DataGridControl()
        {
            this.Columns = new ColumnCollection();
            this.Columns.CollectionChanged += this.OnColumnsChanged;
            this.View = this._gridView;
        }

        public ColumnCollection Columns { get; private set; }

        public EditTriggers EditTriggers { get; set; }

        /// <summary>
        /// Commits the edit of the current item.
        /// </summary>
        public void EndEdit()
        {
            var item = this.SelectedItem as IEditableObject;
            if (item != null)
            {
                item.EndEdit();
            }
        }

        /// <summary>
        /// Cancels the edit of the current item.
        /// </summary>
        public void CancelEdit()
        {
            var item = this.SelectedItem as IEditableObject;
            if (item != null)
            {
                item.CancelEdit();
            }
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ColumnBase column in e.NewItems)
                {
                    column.VisibleChanged += (s, a) => this.BuildView();
                }
            }

            this.BuildView();
        }

        private void BuildView()
        {
            this._gridView.Columns.Clear();
            foreach (var column in this.Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }

                var cell = new FrameworkElementFactory(typeof(DataCell));
                cell.SetValue(DataCell.FieldNameProperty, column.FieldName);
                cell.SetBinding(ContentControl.ContentProperty, new Binding(column.FieldName));
                if (column.CellContentTemplate != null)
                {
                    cell.SetValue(ContentControl.ContentTemplateProperty, column.CellContentTemplate);
                }

                this._gridView.Columns.Add(new GridViewColumn
                {
                    Header = column.Title ?? column.FieldName,
                    HeaderTemplate = column.TitleTemplate,
                    CellTemplate = new DataTemplate { VisualTree = cell }
                });
            }
        }
    }
}
