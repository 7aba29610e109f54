namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The application's context as a service: the project being edited and the application's state.
    /// </summary>
    public interface ISoMachineBasicContext
    {
        /// <summary>
        /// Gets the current project.
        /// </summary>
        SoMachineBasicProject CurrentProject { get; }

        /// <summary>
        /// Gets the state of the application shared by the modules.
        /// </summary>
        Business.Controllers.ApplicationContext.IApplicationContext ApplicationContext { get; }
    }
}
