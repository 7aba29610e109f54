// Stands in for GoXam's Palette: a read-only diagram of prototype nodes.
namespace Northwoods.GoXam
{
    public class Palette : Diagram
    {
    }
}
