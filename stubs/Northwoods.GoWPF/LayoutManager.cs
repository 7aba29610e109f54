// Stands in for GoXam's LayoutManager: says which parts the diagram's layout may place.
using Northwoods.GoXam.Layout;

namespace Northwoods.GoXam
{
    public class LayoutManager
    {
        public virtual bool CanLayoutPart(Part p, IDiagramLayout lay)
        {
            return p != null;
        }
    }
}
