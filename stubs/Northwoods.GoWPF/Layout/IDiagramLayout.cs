// Stands in for GoXam's IDiagramLayout.
namespace Northwoods.GoXam.Layout
{
    public interface IDiagramLayout
    {
        void DoLayout();
    }
}
