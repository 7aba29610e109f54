// Stands in for GoXam's LinkCurve.
namespace Northwoods.GoXam
{
    public enum LinkCurve
    {
        None,
        JumpOver,
        Bezier
    }
}
