using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events
{
    /// <summary>
    /// Published when a language of the user labels is activated.
    /// </summary>
    public class UserLabelLanguageActivated : CompositePresentationEvent<UserLabelLanguageActivatedEventArgs>
    {
    }

    /// <summary>
    /// Carries the language activated.
    /// </summary>
    public class UserLabelLanguageActivatedEventArgs : EventArgs
    {
        public UserLabelLanguageActivatedEventArgs(UserLabelLanguageViewModel language)
        {
            this.LanguageActivated = language;
        }

        public UserLabelLanguageViewModel LanguageActivated { get; private set; }
    }
}
