// Stand-in for the Xceed data grid (Xceed.Wpf.DataGrid): the editor of a column's cells (a text box
// by default) and the binding of an editor to the value of the cell it edits.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    /// <summary>
    /// The editor of a column's cells.
    /// </summary>
    public class CellEditor : DependencyObject
    {
        /// <summary>The default editor: a text box on the cell's value, focused and selected as it opens.</summary>
        internal static readonly CellEditor TextBoxEditor = CreateTextBoxEditor();

        /// <summary>Gets or sets the template of the editor; its data context is the cell's value.</summary>
        public DataTemplate EditTemplate { get; set; }

        private static CellEditor CreateTextBoxEditor()
        {
            var box = new FrameworkElementFactory(typeof(TextBox));
            box.SetBinding(TextBox.TextProperty, new CellEditorBindingExtension());
            box.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler((s, e) => { ((TextBox)s).Focus(); ((TextBox)s).SelectAll(); }));
            var template = new DataTemplate { VisualTree = box };
            template.Seal();
            return new CellEditor { EditTemplate = template };
        }
    }

    /// <summary>
    /// Binds an editor to the value of the cell it edits (the cell writes it to the field when the edit is committed).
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
