using System;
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
            SoMachineBasicContext.Instance.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "CurrentProject")
                {
                    this.OnCurrentProjectChanged(SoMachineBasicContext.Instance.CurrentProject, e);
                }
            };
        }

        /// <summary>
        /// Called when another project becomes the current one; the sender is that project.
        /// </summary>
        protected virtual void OnCurrentProjectChanged(object sender, EventArgs args)
        {
        }
    }
}
