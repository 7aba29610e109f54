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
    public partial class SoMachineBasicProject : EntityBase
    {
        private bool _isPasswordLocked;
        private ManagementLevel _managementLevel = ManagementLevel.L1;
        private bool _isDefaultProject = true;
        private bool _isDirty;
        private bool _isBuilt;
        private System.DateTime _lastBuildDateTime;
        private bool _hasOnlineChange;
        private string _fullName = string.Empty;

        /// <summary>Occurs when another project starts loading.</summary>
        public event System.EventHandler<Events.ProjectLoadedEventArgs> NewProjectLoading;

        /// <summary>Occurs when another project is loaded.</summary>
        public event System.EventHandler<Events.ProjectLoadedEventArgs> NewProjectLoaded;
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
        public SoftwareConfiguration SoftwareConfiguration { get; internal set; }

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
        /// Gets or sets a value indicating whether the project was edited since it was made or opened.
        /// </summary>
        public bool IsDirty
        {
            get { return this._isDirty; }
            set { this.SetValue(ref this._isDirty, value, "IsDirty"); }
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
        /// Gets or sets a value indicating whether the program has been built (checked).
        /// </summary>
        public bool IsBuilt
        {
            get { return this._isBuilt; }
            set { this.SetValue(ref this._isBuilt, value, "IsBuilt"); }
        }

        /// <summary>
        /// Gets or sets the time of the last build.
        /// </summary>
        public System.DateTime LastBuildDateTime
        {
            get { return this._lastBuildDateTime; }
            set { this.SetValue(ref this._lastBuildDateTime, value, "LastBuildDateTime"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a change has been sent to the controller while it ran.
        /// </summary>
        public bool HasOnlineChange
        {
            get { return this._hasOnlineChange; }
            set { this.SetValue(ref this._hasOnlineChange, value, "HasOnlineChange"); }
        }

        /// <summary>
        /// Gets or sets the path of the project file, empty while it is not saved.
        /// </summary>
        public string FullName
        {
            get { return this._fullName; }
            set { this.SetValue(ref this._fullName, value, "FullName"); }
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
