using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Business
{
    public class SystemSettingsControllerTests
    {
        private class Controller : SystemSettingsController
        {
            public void Apply() { ApplyCommandExecute(); }
            public void Cancel() { CancelCommandExecute(); }
            public bool CanApply { get { return ApplyCommandCanExecute(); } }
        }

        [Fact]
        public void ApplySavesTheSettingsAndCancelRestoresThem()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            try
            {
                SystemSettingsStore.Load(file);
                var controller = new Controller();
                Assert.False(controller.CanApply);

                controller.LadderEditorSettingsViewModel.Values.ColumnCount = 20;
                controller.ConfigurationSettingsViewModel.Values.PreferredPlc = "PLC1";
                Assert.True(controller.CanApply);
                controller.Apply();
                Assert.False(controller.CanApply);
                Assert.Equal(20, SystemSettingsStore.Load(file).LadderEditor.ColumnCount);
                Assert.Equal("PLC1", SystemSettingsStore.Current.Configuration.PreferredPlc);

                controller = new Controller();
                controller.GeneralSettingsViewModel.Values.Language = "fr";
                controller.Cancel();
                Assert.Equal("en", controller.GeneralSettingsViewModel.Values.Language);
                Assert.False(controller.CanApply);
            }
            finally
            {
                File.Delete(file);
                SystemSettingsStore.FilePath = null;
            }
        }

        [Fact]
        public void DeployedFamiliesComeFromTheProgramsSetting()
        {
            var provider = new ProductVersionProvider();
            AppContext.SetData(ProductVersionProvider.SettingName, "Secure, Standard");
            Assert.Equal(new[] { FamilyType.Secure, FamilyType.Standard }, provider.GetProductVersionsDeployed().ToArray());
            AppContext.SetData(ProductVersionProvider.SettingName, null);
            Assert.Null(provider.GetProductVersionsDeployed());
        }
    }
}
