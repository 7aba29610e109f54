namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// What the application lets the user do on the current project.
    /// </summary>
    public class ApplicationContext : EntityBase
    {
        /// <summary>
        /// Gets a value indicating whether the hardware configuration can be changed: not while the
        /// project is protected and not unlocked.
        /// </summary>
        public bool CanEditConfiguration
        {
            get { return !SoMachineBasicContext.Instance.CurrentProject.IsPasswordLocked; }
        }
    }
}
