using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// Goes between a project and the application a controller holds.
    /// </summary>
    public static class ApplicationImage
    {
        /// <summary>
        /// Builds the application of a project.
        /// </summary>
        public static PlcApplication Build(SoMachineBasicProject project)
        {
            var informations = project.GlobalProperties.ProjectInformations;
            var protection = project.GlobalProperties.ApplicationProtection;
            return new PlcApplication
            {
                Name = informations.ProjectName,
                Description = informations.Description,
                Reference = project.HardwareConfiguration.Plc.Cpu.Reference,
                ManagementLevel = project.ManagementLevel,
                Password = protection.IsEnabled ? protection.Password : null
            };
        }

        /// <summary>
        /// Puts an application into a project, which is no longer the default one.
        /// </summary>
        public static void ApplyTo(PlcApplication application, SoMachineBasicProject project)
        {
            var informations = project.GlobalProperties.ProjectInformations;
            informations.ProjectName = application.Name;
            informations.Description = application.Description;
            if (!string.IsNullOrEmpty(application.Reference))
            {
                project.HardwareConfiguration.Plc.Cpu.Reference = application.Reference;
            }

            project.ManagementLevel = application.ManagementLevel;
            project.IsDefaultProject = false;
        }

        /// <summary>
        /// Tells whether an application is the one a project builds (same name, description, CPU, level and password).
        /// </summary>
        public static bool IsApplicationOf(PlcApplication application, SoMachineBasicProject project)
        {
            if (application == null)
            {
                return false;
            }

            var built = Build(project);
            return application.Name == built.Name && application.Description == built.Description
                && application.Reference == built.Reference && application.ManagementLevel == built.ManagementLevel
                && application.Password == built.Password;
        }

        /// <summary>
        /// Tells whether a password opens an application: any does when it has none.
        /// </summary>
        public static bool IsPassword(PlcApplication application, string password)
        {
            if (application == null || string.IsNullOrEmpty(application.Password))
            {
                return true;
            }

            return application.Password == password;
        }
    }
}
