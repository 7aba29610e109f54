/*
 * Builds the program's service registry at startup, installs it as the global ServiceLocator
 * provider before anything else is created, and then fills it, so objects built later can resolve
 * services through ServiceLocator.Current. Registration order matters because a lookup of a type
 * not yet registered fails. Settings are loaded before the new project's CPU is chosen from them,
 * the project is made current before the user labels read it, and the module editor view is
 * registered only once the main window exists.
 */
using System;
using System.IO;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.ControllerStandIn;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.App
{
    /// <summary>
    /// The start: sets up the service locator with the product's services, reads the system
    /// settings, creates the current project and opens the main window.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var locator = new ServiceRegistry();
            locator.Register<IEventAggregator>(new EventAggregator());
            locator.Register<IProductVersionProvider>(new ProductVersionProvider());
            ServiceLocator.SetLocatorProvider(() => locator);
            var catalogue = new CatalogueService();
            RegisterCommissioning(locator, catalogue);

            // The settings folder sits under the user's roaming application data; CreateDirectory
            // does nothing when it already exists, so the load below always has a folder to read
            // from or write to.
            var settingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JaldeMex.SoMachineBasic");
            Directory.CreateDirectory(settingsFolder);
            SystemSettingsStore.Load(Path.Combine(settingsFolder, "SystemSettings.json"));

            // One catalogue instance is registered under two interfaces, so both lookups return
            // the same object that commissioning was already given.
            locator.Register<ICatalogueService>(catalogue);
            locator.Register<ICatalogCustomService>(catalogue);
            // With no type argument, TService is inferred as the concrete class, so this service
            // can be resolved only by HardwareErrorManagementService itself, not by an interface.
            locator.Register(new HardwareErrorManagementService(catalogue));

            var project = new SoMachineBasicProject();
            // Reads SystemSettingsStore.Current, so it must stay after the Load call above.
            project.HardwareConfiguration.Plc.Cpu = HardwareConfigurationController.CreateNewProjectCpu(SystemSettingsStore.Current.Configuration.PreferredPlc);
            SoMachineBasicContext.Instance.CurrentProject = project;
            UserLabelManagerViewModel.Instance.LoadModel(SoMachineBasicContext.Instance.CurrentProject.DisplayUserLabelsConfiguration);
            locator.Register<ISoMachineBasicContext>(SoMachineBasicContext.Instance);
            TextClipboard.Set = Clipboard.SetText;
            TextClipboard.Get = Clipboard.GetText;

            // A single UndoRedoService serves both interfaces, so transactions opened through
            // ITransactionManager land in the same history that undo and redo walk.
            var undoRedo = new UndoRedoService();
            locator.Register<IUndoRedoService>(undoRedo);
            locator.Register<ITransactionManager>(undoRedo);
            locator.Register<IDebugMessageService>(new DebugMessageService());
            var programWorkspaceController = new ProgramWorkspacePresenter();
            locator.Register<IProgramWorkspaceController>(programWorkspaceController);
            // Validation is built on the workspace controller, so the controller has to be created
            // first.
            var programValidation = new ProgramValidationService(programWorkspaceController);
            locator.Register<IProgramValidationService>(programValidation);
            locator.Register<IValidationService>(programValidation);
            locator.Register<IDragAndDropService>(new DragAndDropService());

            // The editor view is a field of the window and only exists once the window's
            // constructor has run; code running inside that constructor cannot resolve
            // IModuleEditorView yet.
            this.MainWindow = new MainWindow();
            locator.Register<IModuleEditorView>(((MainWindow)this.MainWindow).moduleEditorView);
            this.MainWindow.Show();
        }

        /// <summary>
        /// The catalog versions and their functional levels (from the catalog's data file), and the
        /// controller stand-in (a CPU of the catalog) at the address of its setting.
        /// </summary>
        private static void RegisterCommissioning(ServiceRegistry locator, CatalogueService catalogue)
        {
            const string StandInReference = "CPU40E";
            locator.Register<IManagementLevelService>(new ManagementLevelService(catalogue.Versions));

            // GetData returns null when the switch is absent, and the as-cast gives null when it
            // is not a string; either case falls back to the default.
            var address = AppContext.GetData("ControllerStandInAddress") as string ?? "127.0.0.1";
            var cpu = catalogue.GetCatalogueItem(StandInReference);
            var controller = new StandInController("Controller", StandInReference, "00-00-00-00-00-01", "1.4.0.0", cpu.GetInt(DetailFields.M), cpu.GetInt(DetailFields.Mw));
            ConnectionPollingService.Instance.DeviceProvider = new StandInControllerProvider(controller, address);
            VersioningController.FirmwareFolder = Path.Combine(AppContext.BaseDirectory, "Firmwares");
            CommissioningTexts.Lookup = LocalizationResources.ResourceManager.GetString;
        }
    }
}
