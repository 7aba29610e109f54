using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The display application of the project.
    /// </summary>
    public partial class SoMachineBasicProject
    {
        private KP_Application _displayConfiguration = new KP_Application();

        /// <summary>
        /// Gets or sets the display application: its pages, actions, alarms and general parameters.
        /// </summary>
        public KP_Application DisplayConfiguration
        {
            get { return this._displayConfiguration; }
            set { this.SetValue(ref this._displayConfiguration, value, "DisplayConfiguration"); }
        }
    }
}
