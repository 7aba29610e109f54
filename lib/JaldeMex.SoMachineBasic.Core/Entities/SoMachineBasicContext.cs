using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The application's context: the project being edited.
    /// </summary>
    public class SoMachineBasicContext : EntityBase, ISoMachineBasicContext
    {
        private static readonly SoMachineBasicContext instance = new SoMachineBasicContext();

        private SoMachineBasicProject _currentProject = new SoMachineBasicProject();

        private readonly IApplicationContext _applicationContext = new Business.Controllers.ApplicationContext.ApplicationContext();

        private readonly PLCObjects.PlcObjectRegistry _plcObjects;

        private SoMachineBasicContext()
        {
            this._plcObjects = new PLCObjects.PlcObjectRegistry(() => this.CurrentProject);
        }

        /// <summary>
        /// Gets the single context of the application.
        /// </summary>
        public static SoMachineBasicContext Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets the state of the application shared by the modules.
        /// </summary>
        public IApplicationContext ApplicationContext
        {
            get { return this._applicationContext; }
        }

        /// <summary>
        /// Gets the registry of the current project's PLC objects.
        /// </summary>
        public PLCObjects.PlcObjectRegistry PlcObjects
        {
            get { return this._plcObjects; }
        }

        /// <summary>
        /// Gets or sets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return this._currentProject; }
            set { this.SetValue(ref this._currentProject, value, "CurrentProject"); }
        }
    }
}
