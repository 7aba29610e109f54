// Stand-in for the Xceed WPF data grid: a cell, showing the value of its field of the row's item.
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.DataGrid
{
    public class DataCell : ContentControl
    {
        public static readonly DependencyProperty FieldNameProperty =
            DependencyProperty.Register("FieldName", typeof(string), typeof(DataCell));

        public string FieldName
        {
            get { return (string)this.GetValue(FieldNameProperty); }
            set { this.SetValue(FieldNameProperty, value); }
        }
    }
}
