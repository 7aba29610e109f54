using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// Base of the report's presenters: the current project, and a call when another project
    /// becomes the current one, until disposed.
    /// </summary>
    public class ReportViewController : BaseController<object>, IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportViewController"/> class.
        /// </summary>
        public ReportViewController()
        {
            SoMachineBasicContext.Instance.PropertyChanged += this.OnContextPropertyChanged;
        }

        /// <summary>
        /// Gets the current project.
        /// </summary>
        protected SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Called when another project becomes the current one.
        /// </summary>
        protected virtual void OnCurrentProjectChanged(object sender, EventArgs args)
        {
            this.RaisePropertyChanged(string.Empty);
        }

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentProject")
            {
                this.OnCurrentProjectChanged(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stops following the current project.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops following the current project.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                SoMachineBasicContext.Instance.PropertyChanged -= this.OnContextPropertyChanged;
                this._disposed = true;
            }
        }
    }
}
