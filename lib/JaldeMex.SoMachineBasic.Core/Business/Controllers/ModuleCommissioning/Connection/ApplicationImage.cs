using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using Microsoft.Practices.ServiceLocation;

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
                Password = protection.IsEnabled ? protection.Password : null,
                Program = ProjectFile.Write(project.SoftwareConfiguration)
            };
        }

        /// <summary>
        /// Gives an application back as the project: a copy of the project (hardware, display, report setup), with the
        /// application's name, description, level and program, becomes the current one, no longer the default one nor
        /// saved; an application of another CPU replaces the CPU as the hardware configuration does (asking the module editor's view).
        /// </summary>
        public static void ApplyTo(PlcApplication application, SoMachineBasicProject project)
        {
            var given = ProjectFile.Read<SoMachineBasicProject>(ProjectFile.Write(project));
            var informations = given.GlobalProperties.ProjectInformations;
            informations.ProjectName = application.Name;
            informations.Description = application.Description;
            if (application.Program != null)
            {
                given.SoftwareConfiguration = ProjectFile.Read<SoftwareConfiguration>(application.Program);
            }

            given.ManagementLevel = application.ManagementLevel;
            given.IsDefaultProject = false;
            given.FullName = string.Empty;
            given.Name = null;
            given.MakeCurrent();
            if (!string.IsNullOrEmpty(application.Reference) && application.Reference != given.HardwareConfiguration.Plc.Cpu.Reference)
            {
                var cpu = new CpuDeviceObject { Reference = application.Reference };
                new HardwareConfigurationController { AttachedView = ServiceLocator.Current.GetInstance<IModuleEditorView>(), DraggedDevice = cpu }.ReplaceCpuCommandExecute();
            }
        }

        /// <summary>
        /// Tells whether an application is the one a project builds (same name, description, CPU, level, password and program).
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
                && application.Password == built.Password && application.Program == built.Program;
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
