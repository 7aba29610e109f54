using System;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// Carries a new value about to be given to a property (a page's new name); setting Cancel refuses it.
    /// </summary>
    public class PropertyChangingCancelEventArgs : CancelEventArgs
    {
        public PropertyChangingCancelEventArgs(string newValue)
        {
            this.NewValue = newValue;
        }

        public string NewValue { get; private set; }
    }

    /// <summary>
    /// Tells that the items of the selected page changed.
    /// </summary>
    public class ViewModelListChangedEventArgs : EventArgs
    {
    }
}
