// Stand-in helper: what the diagram stand-in reads of a link's data.
namespace Northwoods.GoXam.Model
{
    public interface ILinkData
    {
        object FromKey { get; }

        object ToKey { get; }

        string FromPortId { get; }

        string ToPortId { get; }
    }
}
