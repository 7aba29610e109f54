/*
 * Carries a shared editor command together with the display controller that issued it; both are
 * fixed at construction and read-only afterwards, so handlers cannot change them.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(IDisplayController sender, SharedCommandType commandType)
        {
            Sender = sender; 
            CommandType = commandType;
        }

        public IDisplayController Sender { get; private set; }
        public SharedCommandType CommandType { get; private set; }
    }
}
