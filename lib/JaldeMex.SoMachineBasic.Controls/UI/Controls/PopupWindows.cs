using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// A popup window that shows one view.
    /// </summary>
    public class PopupWindows : Window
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
