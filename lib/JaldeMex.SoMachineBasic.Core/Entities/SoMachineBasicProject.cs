using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.UserLabels;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// A project: its properties and its hardware configuration.
    /// </summary>
    public class SoMachineBasicProject : EntityBase
    {
        private bool _isPasswordLocked;
        private ManagementLevel _managementLevel = ManagementLevel.L1;
        private bool _isDefaultProject = true;
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoMachineBasicProject"/> class.
        /// </summary>
        public SoMachineBasicProject()
        {
            this.GlobalProperties = new GlobalProperties();
            this.HardwareConfiguration = new HardwareConfiguration();
            this.SoftwareConfiguration = new SoftwareConfiguration();
            this.DisplayUserLabelsConfiguration = new DisplayUserLabelsConfiguration();
            this.ReportConfiguration = new ReportConfiguration();
        }

        /// <summary>
        /// Gets the user labels of the display application.
        /// </summary>
        public DisplayUserLabelsConfiguration DisplayUserLabelsConfiguration { get; private set; }

        /// <summary>
        /// Gets or sets the name of the project's file.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this.SetValue(ref this._name, value, "Name"); }
        }

        /// <summary>
        /// Gets the configuration of the project's report.
        /// </summary>
        public ReportConfiguration ReportConfiguration { get; private set; }

        /// <summary>
        /// Gets the program of the project.
        /// </summary>
        public SoftwareConfiguration SoftwareConfiguration { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the project is protected and not yet unlocked.
        /// </summary>
        public bool IsPasswordLocked
        {
            get { return this._isPasswordLocked; }
            set { this.SetValue(ref this._isPasswordLocked, value, "IsPasswordLocked"); }
        }

        /// <summary>
        /// Gets or sets the functional level of the application.
        /// </summary>
        public ManagementLevel ManagementLevel
        {
            get { return this._managementLevel; }
            set { this.SetValue(ref this._managementLevel, value, "ManagementLevel"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the project is the one made at start, neither
        /// opened nor uploaded.
        /// </summary>
        public bool IsDefaultProject
        {
            get { return this._isDefaultProject; }
            set { this.SetValue(ref this._isDefaultProject, value, "IsDefaultProject"); }
        }

        /// <summary>
        /// Tells whether the project differs from a new one: its name, its description or its level.
        /// </summary>
        public bool IsDeepDirty()
        {
            var informations = this.GlobalProperties.ProjectInformations;
            return !string.IsNullOrEmpty(informations.ProjectName) || !string.IsNullOrEmpty(informations.Description)
                || this.ManagementLevel != ManagementLevel.L1;
        }

        /// <summary>
        /// Gets the project properties.
        /// </summary>
        public GlobalProperties GlobalProperties { get; private set; }

        /// <summary>
        /// Gets the hardware configuration.
        /// </summary>
        public HardwareConfiguration HardwareConfiguration { get; private set; }
    }
}
