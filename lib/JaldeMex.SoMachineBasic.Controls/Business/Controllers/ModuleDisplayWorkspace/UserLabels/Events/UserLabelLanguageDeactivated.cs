using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events
{
    /// <summary>
    /// Published when a language of the user labels is deactivated.
    /// </summary>
    public class UserLabelLanguageDeactivated : CompositePresentationEvent<UserLabelLanguageDeactivatedEventArgs>
    {
    }

    /// <summary>
    /// Carries the language deactivated.
    /// </summary>
    public class UserLabelLanguageDeactivatedEventArgs : EventArgs
    {
        public UserLabelLanguageDeactivatedEventArgs(UserLabelLanguageViewModel language)
        {
            this.LanguageDeactivated = language;
        }

        public UserLabelLanguageViewModel LanguageDeactivated { get; private set; }
    }
}
