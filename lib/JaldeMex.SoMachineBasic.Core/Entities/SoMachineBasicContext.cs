namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The application's context: the project being edited.
    /// </summary>
    public class SoMachineBasicContext : EntityBase, ISoMachineBasicContext
    {
        private static readonly SoMachineBasicContext instance = new SoMachineBasicContext();

        private SoMachineBasicProject _currentProject = new SoMachineBasicProject();

        /// <summary>
        /// Gets the single context of the application.
        /// </summary>
        public static SoMachineBasicContext Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets what the application lets the user do on the current project.
        /// </summary>
        public ApplicationContext ApplicationContext { get; } = new ApplicationContext();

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
