// Stand-in for the maker's grid control (JaldeMex.CustomerSoftware.Pace.CSGridControl): the
// product's grid, an Xceed data grid.
using Xceed.Wpf.DataGrid;

namespace JaldeMex.CustomerSoftware.Pace.CSGridControl
{
    /// <summary>
    /// The product's grid.
    /// </summary>
    public class GridControl : DataGridControl
    {
    }
}
