// Stand-in for the maker's grid control (JaldeMex.CustomerSoftware.Pace.CSGridControl): its grid, an
// Xceed data grid (see the Xceed stand-in) that the views fill with Xceed columns.
using Xceed.Wpf.DataGrid;

namespace JaldeMex.CustomerSoftware.Pace.CSGridControl
{
    public class GridControl : DataGridControl
    {
    }
}
