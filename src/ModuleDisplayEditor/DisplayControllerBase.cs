using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    /// <summary>
    /// Base class used to create a controller for a display editor.
    /// </summary>
    /// <typeparam name="TView">The type of the view.</typeparam>
    public class DisplayControllerBase<TView> : BaseController<IDisplayView>, IDisplayController where TView : IDisplayView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:DisplayControllerBase&lt;TView&gt;"/> class.
        /// </summary>
        public DisplayControllerBase()
        {
            SoMachineBasicContext.Instance.PropertyChanged += this.OnContextPropertyChanged;
        }

        /// <summary>
        /// Gets the state of the application shared by the modules.
        /// </summary>
        protected IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        /// <summary>
        /// Gets the current project.
        /// </summary>
        protected SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Raises PropertyChanged for the property the arguments name.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Stops following the current project when disposing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                SoMachineBasicContext.Instance.PropertyChanged -= this.OnContextPropertyChanged;
            }
        }

        /// <summary>
        /// Called when another project becomes the current one; the sender is that project.
        /// </summary>
        protected virtual void OnCurrentProjectChanged(object sender, EventArgs args)
        {
        }

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentProject")
            {
                this.OnCurrentProjectChanged(SoMachineBasicContext.Instance.CurrentProject, e);
            }
        }
    }
}
