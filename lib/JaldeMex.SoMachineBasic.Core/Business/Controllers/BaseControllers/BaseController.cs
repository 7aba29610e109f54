using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers
{
    /// <summary>
    /// Base of the business controllers: the view attached to the controller and change notification.
    /// </summary>
    /// <typeparam name="TView">The type of the view the controller talks to.</typeparam>
    public class BaseController<TView> : INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the view attached to this controller.
        /// </summary>
        public TView AttachedView { get; set; }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
