using System;
using System.IO;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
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

            var settingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JaldeMex.SoMachineBasic");
            Directory.CreateDirectory(settingsFolder);
            SystemSettingsStore.Load(Path.Combine(settingsFolder, "SystemSettings.json"));

            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            locator.Register<ISoMachineBasicContext>(SoMachineBasicContext.Instance);
            TextClipboard.Set = Clipboard.SetText;
            TextClipboard.Get = Clipboard.GetText;

            var undoRedo = new UndoRedoService();
            locator.Register<IUndoRedoService>(undoRedo);
            var programWorkspaceController = new ProgramWorkspaceController(undoRedo);
            locator.Register<IProgramWorkspaceController>(programWorkspaceController);
            locator.Register<IProgramValidationService>(new ProgramValidationService(programWorkspaceController));

            this.MainWindow = new MainWindow();
            this.MainWindow.Show();
        }
    }
}
