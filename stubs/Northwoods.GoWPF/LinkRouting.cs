// Stands in for GoXam's LinkRouting.
namespace Northwoods.GoXam
{
    public enum LinkRouting
    {
        Normal,
        Orthogonal,
        AvoidsNodes
    }
}
