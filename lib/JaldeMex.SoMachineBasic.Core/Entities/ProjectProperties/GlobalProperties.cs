namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// The properties of a project: user, company, project information and protections.
    /// </summary>
    public class GlobalProperties : EntityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalProperties"/> class.
        /// </summary>
        public GlobalProperties()
        {
            this.UserInformations = new UserInformations();
            this.CompanyInformations = new CompanyInformations();
            this.ProjectInformations = new ProjectInformations();
            this.ProjectProtection = new ProjectProtection();
            this.ApplicationProtection = new ApplicationProtection();
        }

        public UserInformations UserInformations { get; private set; }

        public CompanyInformations CompanyInformations { get; private set; }

        public ProjectInformations ProjectInformations { get; private set; }

        public ProjectProtection ProjectProtection { get; private set; }

        public ApplicationProtection ApplicationProtection { get; private set; }
    }
}
