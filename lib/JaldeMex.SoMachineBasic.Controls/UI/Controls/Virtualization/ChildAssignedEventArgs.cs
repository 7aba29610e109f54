using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// A child of a virtualizing grid given an item to show.
    /// </summary>
    public class ChildAssignedEventArgs : EventArgs
    {
        public ChildAssignedEventArgs(FrameworkElement child, object dataItem, int index)
        {
            this.Child = child;
            this.DataItem = dataItem;
            this.Index = index;
        }

        public FrameworkElement Child { get; private set; }

        public object DataItem { get; private set; }

        public int Index { get; private set; }
    }
}
