using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// An application as it is downloaded into a controller and uploaded from it.
    /// </summary>
    public class PlcApplication
    {
        /// <summary>Gets or sets the name of the project.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the description of the project.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the CPU reference the application is built for.</summary>
        public string Reference { get; set; }

        /// <summary>Gets or sets the functional level of the application.</summary>
        public ManagementLevel ManagementLevel { get; set; }

        /// <summary>Gets or sets the password protecting the application, null when none.</summary>
        public string Password { get; set; }

        /// <summary>Gets or sets the project (hardware, program, display, properties) in the project file's form.</summary>
        public string Project { get; set; }
    }
}
