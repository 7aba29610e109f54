/*
 * Publishes the selected display page and its owner type, optionally with the controller that
 * raised the change; for one particular page the owner type can be rewritten.
 */
using System;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class SelectedPageChangeEvent : CompositePresentationEvent<SelectedPageChangeEventArgs>
    {
    }

    public class SelectedPageChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Used for a change of owner type alone; Page and Sender stay null.
        /// </summary>
        public SelectedPageChangeEventArgs(ApplicationOwnerType selectedType) 
        {
            Sender = null;
            Page = null;
            Type = selectedType;
        }

        public SelectedPageChangeEventArgs(DisplayPage selectedPage, ApplicationOwnerType selectedType)
        {
            Sender = null;
            Page = selectedPage;
            Type = selectedType;
            
            // Only for the page named "D#AlmV": a System owner becomes CustomSystem while the
            // presenter's static functional level, read as an int, is below 16, so 12 gives
            // CustomSystem and 16 keeps System; other owners pass through unchanged.
            if(Page != null && Page.PageName == "D#AlmV")
                Type = Type == ApplicationOwnerType.System &&
                       (int)DisplayPageListPresenter.CurrentFunctionalLevel < 16 ?
                        ApplicationOwnerType.CustomSystem : selectedType;
        }

        /// <summary>
        /// Chains to the page constructor so the owner rewrite still applies, then replaces the
        /// null Sender it set.
        /// </summary>
        public SelectedPageChangeEventArgs(IDisplayController sender, DisplayPage selectedPage, ApplicationOwnerType selectedType) : this(selectedPage, selectedType) 
        {
            Sender = sender;
        }

        public IDisplayController Sender { get; private set; }
        public DisplayPage Page { get; private set; }
        public ApplicationOwnerType Type { get; private set; }
    }
}
