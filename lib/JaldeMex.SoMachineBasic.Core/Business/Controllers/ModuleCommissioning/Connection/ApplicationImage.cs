using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// Goes between a project and the application a controller holds.
    /// </summary>
    public static class ApplicationImage
    {
        /// <summary>
        /// The project's own state, which the application leaves out: its file, and whether it is saved, checked or locked.
        /// </summary>
        private static readonly string[] ProjectStateFields = { "Name", "FullName", "IsDefaultProject", "IsDirty", "IsBuilt", "LastBuildDateTime", "HasOnlineChange", "IsPasswordLocked" };

        /// <summary>
        /// Builds the application of a project: the whole project in the project file's form, but for its own state.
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
                Project = WriteProject(project)
            };
        }

        /// <summary>
        /// Gives an application back as the project: the application's project (hardware, program, symbols, display, report
        /// setup, password), with the application's name, description and level, becomes the current one, no longer the
        /// default one nor saved, locked when protected as an opened project is. An application that carries no project gives
        /// a copy of the current one instead, whose CPU an application of another CPU replaces as the hardware configuration
        /// does (asking the module editor's view).
        /// </summary>
        public static void ApplyTo(PlcApplication application, SoMachineBasicProject project)
        {
            var given = ProjectFile.Read<SoMachineBasicProject>(application.Project ?? ProjectFile.Write(project));
            var informations = given.GlobalProperties.ProjectInformations;
            informations.ProjectName = application.Name;
            informations.Description = application.Description;
            given.ManagementLevel = application.ManagementLevel;
            given.IsPasswordLocked = given.GlobalProperties.ProjectProtection.IsProtected;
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
        /// Tells whether an application is the one a project builds (same name, description, CPU, level, password and project,
        /// but for what the monitoring keeps for itself: the watch lists). The objects the project allocated since (a grid
        /// shown allocates those its rungs use) are compared with new ones in the application.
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
                && application.Password == built.Password && Compared(Allocated(application.Project, project)) == Compared(built.Project);
        }

        /// <summary>
        /// Writes the name, description and password of a project into an application, in its project as well.
        /// </summary>
        public static void WriteMetadata(PlcApplication application, SoMachineBasicProject project)
        {
            var image = Build(project);
            application.Name = image.Name;
            application.Description = image.Description;
            application.Password = image.Password;
            if (application.Project != null)
            {
                var held = ProjectFile.Read<SoMachineBasicProject>(application.Project);
                held.GlobalProperties.ProjectInformations.ProjectName = image.Name;
                held.GlobalProperties.ProjectInformations.Description = image.Description;
                held.GlobalProperties.ApplicationProtection.IsEnabled = project.GlobalProperties.ApplicationProtection.IsEnabled;
                held.GlobalProperties.ApplicationProtection.Password = project.GlobalProperties.ApplicationProtection.Password;
                application.Project = WriteProject(held);
            }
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

        /// <summary>
        /// Gives a project of an application without its watch lists, its objects numbered again in the order written, its
        /// display's screens by page name (a name written where a removed page's was, or the pages loaded again, keep one list).
        /// </summary>
        private static string Compared(string project)
        {
            if (project == null)
            {
                return null;
            }

            var written = JsonNode.Parse(project).AsObject();
            written["SoftwareConfiguration"].AsObject().Remove("WatchLists");
            if (written["DisplayConfiguration"]?["ScreenDefinitionFile"]?["Screens"] is JsonObject screens)
            {
                var byName = screens.OrderBy(screen => screen.Key, System.StringComparer.Ordinal).Select(screen => KeyValuePair.Create(screen.Key, screen.Value?.DeepClone())).ToList();
                screens.Clear();
                byName.ForEach(screen => screens.Add(screen));
            }

            Renumber(written, new Dictionary<string, string>());
            return written.ToJsonString();
        }

        /// <summary>
        /// Gives a project of an application with, past its own objects of each kind, new ones up to the project's count.
        /// </summary>
        private static string Allocated(string written, SoMachineBasicProject project)
        {
            if (written == null)
            {
                return null;
            }

            var held = ProjectFile.Read<SoMachineBasicProject>(written);
            foreach (ProgramTreeItemType kind in System.Enum.GetValues(typeof(ProgramTreeItemType)))
            {
                var objects = MappingService.GetObjects(project.SoftwareConfiguration, kind) as System.Collections.ICollection;
                if (objects != null && objects.Count > 0)
                {
                    PlcObjectRegistry.Allocate(MappingService.GetObjects(held.SoftwareConfiguration, kind), kind, objects.Count - 1);
                }
            }

            return WriteProject(held);
        }

        private static void Renumber(JsonNode node, Dictionary<string, string> ids)
        {
            var array = node as JsonArray;
            var written = node as JsonObject;
            foreach (var item in array != null ? array.ToList() : Enumerable.Empty<JsonNode>())
            {
                Renumber(item, ids);
            }

            foreach (var property in written != null ? written.ToList() : Enumerable.Empty<KeyValuePair<string, JsonNode>>())
            {
                if (property.Key == "$id")
                {
                    written["$id"] = ids[property.Value.GetValue<string>()] = (ids.Count + 1).ToString();
                }
                else if (property.Key == "$ref")
                {
                    written["$ref"] = ids[property.Value.GetValue<string>()];
                }
                else
                {
                    Renumber(property.Value, ids);
                }
            }
        }

        private static string WriteProject(SoMachineBasicProject project)
        {
            var written = JsonNode.Parse(ProjectFile.Write(project)).AsObject();
            foreach (var field in ProjectStateFields)
            {
                written.Remove(field);
            }

            return written.ToJsonString();
        }
    }
}
