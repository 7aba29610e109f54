// Stands in for GoXam's PartManager: finds the parts made for the model's data.
using System.Linq;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam.PartManager
{
    public class DiagramPartManager
    {
        private readonly Diagram _diagram;

        public DiagramPartManager(Diagram diagram)
        {
            this._diagram = diagram;
        }

        public Node FindNodeForData(object data, IDiagramModel model)
        {
            return this._diagram.Model == model ? this._diagram.Nodes.FirstOrDefault(n => n.Data == data) : null;
        }
    }
}
