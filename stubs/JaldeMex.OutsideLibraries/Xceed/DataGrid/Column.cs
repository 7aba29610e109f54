// Stand-in for the Xceed WPF data grid: the column of a field.
namespace Xceed.Wpf.DataGrid
{
    public class Column : ColumnBase
    {
    }
}
