using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// A popup window that shows one view; an assistant's view model may close it (IPopupOwner).
    /// </summary>
    public class PopupWindows : Window, JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Com.IPopupOwner
    {
        /// <summary>
        /// Gets or sets the view shown.
        /// </summary>
        public object PopupContent
        {
            get { return this.Content; }
            set { this.Content = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the window, even with no resize, can be minimized.
        /// </summary>
        public bool CanMinimize
        {
            get { return this.ResizeMode != ResizeMode.NoResize; }
            set
            {
                if (value && this.ResizeMode == ResizeMode.NoResize)
                {
                    this.ResizeMode = ResizeMode.CanMinimize;
                }
                else if (!value && this.ResizeMode != ResizeMode.NoResize)
                {
                    this.ResizeMode = ResizeMode.NoResize;
                }
            }
        }
    }
}
