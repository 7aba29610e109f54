// Stand-in for the Xceed data grid (Xceed.Wpf.DataGrid): the editor of a column's cells and the
// binding of an editor to the value of the cell it edits.
using System.Windows;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    /// <summary>
    /// The editor of a column's cells.
    /// </summary>
    public class CellEditor : DependencyObject
    {
        /// <summary>Gets or sets the template of the editor; its data context is the cell's value.</summary>
        public DataTemplate EditTemplate { get; set; }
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
}
