// Stands in for GoXam's IDiagramModel: the node and link data a diagram shows.
using System.Collections;

namespace Northwoods.GoXam.Model
{
    public interface IDiagramModel
    {
        IEnumerable NodesSource { get; }

        IEnumerable LinksSource { get; }

        object FindNodeByKey(object key);

        /// <summary>
        /// Adds a link between two nodes' data, as the linking tool asks.
        /// </summary>
        void AddLink(object fromData, object fromPort, object toData, object toPort);

        /// <summary>
        /// Makes a link end at another node, as the relinking tool asks.
        /// </summary>
        void RelinkTo(object linkData, object toData);
    }
}
