using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// A child created for, or freed by, a virtualizing grid.
    /// </summary>
    public class ChildInOutEventArgs : EventArgs
    {
        public ChildInOutEventArgs(FrameworkElement child)
        {
            this.Child = child;
        }

        public FrameworkElement Child { get; private set; }
    }
}
