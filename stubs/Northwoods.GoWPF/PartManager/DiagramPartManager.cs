// Stands in for GoXam's PartManager: the parts made for the model's data, and their search.
using System.Collections.Generic;
using System.Linq;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam.PartManager
{
    /// <summary>
    /// Finds a data's node only when asked about the diagram's own model.
    /// </summary>
    public class DiagramPartManager
    {
        private readonly Diagram _diagram;

        public DiagramPartManager(Diagram diagram)
        {
            this._diagram = diagram;
        }

        public IEnumerable<Node> Nodes
        {
            get { return this._diagram.Nodes; }
        }

        public IEnumerable<Link> Links
        {
            get { return this._diagram.Links; }
        }

        public Node FindNodeForData(object data, IDiagramModel model)
        {
            return this._diagram.Model == model ? this._diagram.Nodes.FirstOrDefault(n => n.Data == data) : null;
        }
    }
}
