// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit): the event
// arguments carrying one item.
namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Extensions
{
    /// <summary>
    /// Event arguments carrying one item.
    /// </summary>
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }
}
