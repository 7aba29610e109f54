using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    /// <summary>
    /// A point of the mouse.
    /// </summary>
    public class MousePointEventArgs : EventArgs
    {
        public MousePointEventArgs(Point point)
        {
            this.Point = point;
        }

        public Point Point { get; private set; }
    }
}
