/*
 * Prism event relays mouse input from the program editor, wrapping the WPF mouse event so that
 * every read and the Handled flag go straight to it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramEditorMouseEvent : CompositePresentationEvent<ProgramMouseEventArgs>
    {
    }

    /// <summary>
    /// EventArgs used publish a mouse button event
    /// </summary>
    public class ProgramMouseEventArgs : EventArgs
    {
        private readonly MouseEventArgs _mouseEventArgs;

        /// <summary>
        /// Return true if the event has already been handled
        /// </summary>
        public bool Handled { get { return _mouseEventArgs.Handled; } set { _mouseEventArgs.Handled = value; } }

        /// <summary>
        /// Return the state of left mouse button.
        /// </summary>
        public MouseButtonState State { get { return _mouseEventArgs.LeftButton; } }

        /// <summary>
        /// Return the UIElement that by which the event is reported from the point of view of user code.
        /// </summary>
        public object OriginalSource { get { return _mouseEventArgs.OriginalSource; } }

        /// <summary>
        /// Must be non-null, because each property dereferences it; State reports only the left
        /// button, whichever button raised the event.
        /// </summary>
        public ProgramMouseEventArgs(MouseEventArgs mouseEventArgs)
        {
            _mouseEventArgs = mouseEventArgs;
        }
    }
}
