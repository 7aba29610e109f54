using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events
{
    /// <summary>
    /// Published when the display's multilingual support is switched on or off.
    /// </summary>
    public class MultilingualSupportEnabledChanged : CompositePresentationEvent<MultilingualSupportEnabledChangedEventArgs>
    {
    }

    /// <summary>
    /// Carries whether the multilingual support is on.
    /// </summary>
    public class MultilingualSupportEnabledChangedEventArgs : EventArgs
    {
        public MultilingualSupportEnabledChangedEventArgs(bool multilingualSupportEnabled)
        {
            this.MultilingualSupportEnabled = multilingualSupportEnabled;
        }

        public bool MultilingualSupportEnabled { get; private set; }
    }
}
