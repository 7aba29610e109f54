// Stand-in for the Xceed WPF data grid: what starts the edit of a cell.
using System;

namespace Xceed.Wpf.DataGrid
{
    [Flags]
    public enum EditTriggers
    {
        None = 0,
        BeginEditCommand = 1,
        ClickOnCurrentCell = 2,
        SingleClick = 4
    }
}
