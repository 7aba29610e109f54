// Stands in for GoXam's GraphLinksModelLinkData<NodeKey, PortKey>: the keys of a link's nodes and ports.
namespace Northwoods.GoXam.Model
{
    /// <summary>
    /// Port ids come from the port keys' ToString, null when a key is null.
    /// </summary>
    public class GraphLinksModelLinkData<NodeKey, PortKey> : ModelDataBase, ILinkData
    {
        public NodeKey From { get; set; }

        public NodeKey To { get; set; }

        public PortKey FromPort { get; set; }

        public PortKey ToPort { get; set; }

        object ILinkData.FromKey
        {
            get { return this.From; }
        }

        object ILinkData.ToKey
        {
            get { return this.To; }
        }

        string ILinkData.FromPortId
        {
            get { return this.FromPort == null ? null : this.FromPort.ToString(); }
        }

        string ILinkData.ToPortId
        {
            get { return this.ToPort == null ? null : this.ToPort.ToString(); }
        }
    }
}
