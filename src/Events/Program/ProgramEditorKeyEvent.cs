/*
 * Prism event relays keyboard input from the program editor to its subscribers.
 * ProgramKeyEventArgs wraps the original WPF key event and adds a flag telling whether the input
 * arose over the editor; every other property reads through to the wrapped event when it is read,
 * instead of copying values at construction.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramEditorKeyEvent : CompositePresentationEvent<ProgramKeyEventArgs>
    {
    }

    /// <summary>
    /// EventArgs used publish a keypad event
    /// </summary>
    public class ProgramKeyEventArgs : EventArgs
    {
        /// <summary>
        /// Must not be null, since every property except IsOverEditor dereferences it.
        /// </summary>
        private readonly KeyEventArgs _keyEventArgs;
        private readonly bool _isOverEditor;

        /// <summary>
        /// Return true if the event comes ProgramEditor workspace
        /// </summary>
        public bool IsOverEditor { get { return _isOverEditor; } }

        /// <summary>
        /// Return true if the key is pressed, otherwise false
        /// </summary>
        public bool IsDown { get { return _keyEventArgs.IsDown; } }

        /// <summary>
        /// Return true if the key isn't pressed, otherwise false
        /// </summary>
        public bool IsUp { get { return _keyEventArgs.IsUp; } }

        /// <summary>
        /// Return true if the event has already been handled
        /// </summary>
        public bool Handled { get { return _keyEventArgs.Handled; } set { _keyEventArgs.Handled = value; } }

        /// <summary>
        /// Return the key of the keypad concerned by the event
        /// </summary>
        public Key Key { get { return _keyEventArgs.Key; } }
        /// <summary>
        /// Return a key if Alt of F10 key is pressed at the same time
        /// </summary>
        public Key SystemKey { get { return _keyEventArgs.SystemKey; } }

        /// <summary>
        /// Return the UIElement that by which the event is reported from the point of view of user code
        /// </summary>
        public object OriginalSource { get { return _keyEventArgs.OriginalSource; } }

        /// <summary>
        /// Setting Handled writes through to the wrapped routed event, so a subscriber that marks
        /// it handled also marks the original WPF key event handled, and WPF then skips ordinary
        /// handlers further along its route.
        /// </summary>
        public ProgramKeyEventArgs(KeyEventArgs keyEventArgs, bool isOverEditor)
        {
            _keyEventArgs = keyEventArgs;
            _isOverEditor = isOverEditor;
        }
    }
}
