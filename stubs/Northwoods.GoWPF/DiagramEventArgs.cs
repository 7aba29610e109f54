// Stands in for GoXam's DiagramEventArgs.
using System.Windows;

namespace Northwoods.GoXam
{
    public class DiagramEventArgs : RoutedEventArgs
    {
        public Part Part { get; set; }
    }
}
