// Stands in for GoXam's GraphLinksModel<NodeType, NodeKey, PortKey, LinkType>: the collections of
// node and link data the diagram shows, kept as given (the real nodes and links).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Northwoods.GoXam.Model
{
    public class GraphLinksModel<NodeType, NodeKey, PortKey, LinkType> : IDiagramModel
    {
        public IEnumerable NodesSource { get; set; }

        public IEnumerable LinksSource { get; set; }

        public object FindNodeByKey(object key)
        {
            return this.NodesSource == null ? null : this.NodesSource.OfType<INodeData>().FirstOrDefault(n => Equals(n.Key, key));
        }

        void IDiagramModel.AddLink(object fromData, object fromPort, object toData, object toPort)
        {
            this.AddLink((NodeType)fromData, (PortKey)fromPort, (NodeType)toData, (PortKey)toPort);
        }

        void IDiagramModel.RelinkTo(object linkData, object toData)
        {
            this.RelinkTo((LinkType)linkData, (NodeType)toData);
        }

        /// <summary>
        /// Makes a link end at another node: the link data takes the node's key.
        /// </summary>
        public virtual void RelinkTo(LinkType linkData, NodeType toData)
        {
            var link = linkData as GraphLinksModelLinkData<NodeKey, PortKey>;
            if (link != null)
            {
                link.To = (NodeKey)((INodeData)toData).Key;
            }
        }

        /// <summary>
        /// Adds a link between two nodes: a new link data with their keys.
        /// </summary>
        public virtual void AddLink(NodeType fromData, PortKey fromPort, NodeType toData, PortKey toPort)
        {
            var links = this.LinksSource as IList;
            var link = typeof(LinkType).GetConstructor(System.Type.EmptyTypes) == null ? null : System.Activator.CreateInstance(typeof(LinkType)) as GraphLinksModelLinkData<NodeKey, PortKey>;
            if (links != null && link != null)
            {
                link.From = (NodeKey)((INodeData)fromData).Key;
                link.To = (NodeKey)((INodeData)toData).Key;
                link.FromPort = fromPort;
                link.ToPort = toPort;
                links.Add(link);
            }
        }
    }
}
