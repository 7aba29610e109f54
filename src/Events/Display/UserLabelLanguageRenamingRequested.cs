/*
 * Prism event asking subscribers to rename a user label language. Its payload holds the language
 * view model and the requested name.
 */
using System;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class UserLabelLanguageRenamingRequested : CompositePresentationEvent<UserLabelLanguageRenamingRequestedEventArgs>
    {
    }

    public class UserLabelLanguageRenamingRequestedEventArgs : EventArgs 
    {
        public UserLabelLanguageRenamingRequestedEventArgs( UserLabelLanguageViewModel language, string requestedNewName )
        {
            // Both values are stored without checks, so either may be null. The private setters
            // keep them fixed after construction.
            Language = language;
            RequestedNewName = requestedNewName;
        }

        public UserLabelLanguageViewModel Language { get; private set; }

        public string RequestedNewName { get; private set; }
    }
}
