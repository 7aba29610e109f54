using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The module editor: the configuration view shown for the item selected in the hardware tree.
    /// </summary>
    public class ModuleEditorController : BaseController<IModuleEditorView>
    {
        private ConfigurationViewType _currentConfigurationType;

        /// <summary>
        /// Gets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Gets or sets the configuration view shown.
        /// </summary>
        public ConfigurationViewType CurrentConfigurationType
        {
            get { return this._currentConfigurationType; }
            set
            {
                if (this._currentConfigurationType != value)
                {
                    this._currentConfigurationType = value;
                    this.RaisePropertyChanged("CurrentConfigurationType");
                }
            }
        }
    }
}
