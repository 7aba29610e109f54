// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit): the
// cursor override, kept by the WPF mouse.
using System.Windows.Input;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input
{
    /// <summary>
    /// The cursor shown over the whole application.
    /// </summary>
    public static class SECursor
    {
        public static Cursor OverrideCursor
        {
            get { return Mouse.OverrideCursor; }
            set { Mouse.OverrideCursor = value; }
        }
    }
}
