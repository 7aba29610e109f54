// Stands in for GoXam's PartManager.PartBinding: the data context of a part, its data and its node.
namespace Northwoods.GoXam.PartManager
{
    public class PartBinding
    {
        public PartBinding(Part part, object data)
        {
            this.Part = part;
            this.Data = data;
        }

        public Part Part { get; private set; }

        public object Data { get; private set; }

        public Node Node
        {
            get { return this.Part as Node; }
        }
    }
}
