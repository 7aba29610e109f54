using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// A project: its properties and its hardware configuration.
    /// </summary>
    public class SoMachineBasicProject : EntityBase
    {
        private bool _isPasswordLocked;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoMachineBasicProject"/> class.
        /// </summary>
        public SoMachineBasicProject()
        {
            this.GlobalProperties = new GlobalProperties();
            this.HardwareConfiguration = new HardwareConfiguration();
            this.SoftwareConfiguration = new SoftwareConfiguration();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the project is protected and not yet unlocked.
        /// </summary>
        public bool IsPasswordLocked
        {
            get { return this._isPasswordLocked; }
            set { this.SetValue(ref this._isPasswordLocked, value, "IsPasswordLocked"); }
        }

        /// <summary>
        /// Gets the project properties.
        /// </summary>
        public GlobalProperties GlobalProperties { get; private set; }

        /// <summary>
        /// Gets the hardware configuration.
        /// </summary>
        public HardwareConfiguration HardwareConfiguration { get; private set; }

        /// <summary>
        /// Gets the software configuration.
        /// </summary>
        public SoftwareConfiguration SoftwareConfiguration { get; private set; }
    }
}
