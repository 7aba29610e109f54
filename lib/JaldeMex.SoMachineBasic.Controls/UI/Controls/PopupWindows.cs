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
    }
}
