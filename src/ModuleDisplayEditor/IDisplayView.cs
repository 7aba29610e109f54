using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    /// <summary>
    /// A view of the display module, attached to a display controller.
    /// </summary>
    public interface IDisplayView
    {
        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        void Display(string message, string title, InformationLevel level);
    }
}
