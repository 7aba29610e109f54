// Stands in for GoXam's GridPattern: the size of a cell of the diagram's grid (GoXam's default, 10 x 10).
using System.Windows;

namespace Northwoods.GoXam
{
    public class GridPattern
    {
        public GridPattern()
        {
            this.CellSize = new Size(10, 10);
        }

        public Size CellSize { get; set; }
    }
}
