/*
 * Prism event that publishes a replaced list of display pages to its subscribers.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class PagesListChangeEvent : CompositePresentationEvent<PagesListChangeEventArgs>
    {
    }

    public class PagesListChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Publicly settable and never initialised, so it stays null unless the publisher assigns
        /// it.
        /// </summary>
        public ObservableCollection<DisplayPage> Pages { get; set; }
    }
}
