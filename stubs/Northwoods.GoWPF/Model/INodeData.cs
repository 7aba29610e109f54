// Stand-in helper: what the diagram stand-in reads of a node's data.
using System.Windows;

namespace Northwoods.GoXam.Model
{
    public interface INodeData
    {
        object Key { get; }

        Point Location { get; set; }
    }
}
