/*
 * Tests the system settings controller against a settings store loaded from a temporary file, plus
 * the provider that reads the deployed product families from an application setting. Each store
 * test loads its own file, named with a new GUID, and in the end deletes it and clears the store's
 * path so that later tests write nowhere. Apply must reach both the file and the store's current
 * settings, cancel must reload from the store, and a ladder column count may only be applied when
 * every rung of the project fits in it.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Business
{
    public class SystemSettingsControllerTests
    {
        /// <summary>
        /// Exposes the protected command members so tests can call apply and cancel directly.
        /// </summary>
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
                // Loading a file that does not exist yet gives the store its path and default
                // settings.
                SystemSettingsStore.Load(file);
                var controller = new Controller();
                Assert.False(controller.CanApply);

                controller.LadderEditorSettingsViewModel.Values.ColumnCount = 20;
                controller.ConfigurationSettingsViewModel.Values.PreferredPlc = "PLC1";
                Assert.True(controller.CanApply);
                controller.Apply();
                Assert.False(controller.CanApply);
                // Reading the file again proves the apply saved to disk and did not only change
                // memory.
                Assert.Equal(20, SystemSettingsStore.Load(file).LadderEditor.ColumnCount);
                Assert.Equal("PLC1", SystemSettingsStore.Current.Configuration.PreferredPlc);

                // A new controller reads the saved settings; the language was never changed, so
                // the store still holds "en" and cancel returns to it.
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
        public void ColumnCountIsAppliedOnlyWhenTheRungsFitAndMovesTheOutputs()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            try
            {
                SystemSettingsStore.Load(file);
                // The rung holds a contact in column 3 and a coil in column 10.
                var rung = new RungEntity();
                rung.LadderEntities.Add(new LadderEntity { ElementType = ProgramElementTypes.NormalContact, Column = 3 });
                var coil = new LadderEntity { ElementType = ProgramElementTypes.Coil, Column = 10 };
                rung.LadderEntities.Add(coil);
                var pou = new FreePou();
                pou.RungEntities.Add(rung);
                SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
                SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);
                var controller = new Controller();

                controller.LadderEditorSettingsViewModel.Values.ColumnCount = 1;
                // With 1 or 4 columns the rung does not fit, so apply stays off.
                Assert.False(controller.CanApply);
                controller.LadderEditorSettingsViewModel.Values.ColumnCount = 4;
                Assert.False(controller.CanApply);
                controller.LadderEditorSettingsViewModel.Values.ColumnCount = 6;
                controller.Apply();

                Assert.Equal(6, SystemSettingsStore.Current.LadderEditor.ColumnCount);
                // With 6 columns (0 to 5) the coil moves from column 10 to the last column, 5.
                Assert.Equal(5, coil.Column);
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
            // The setting is a comma list whose items may carry spaces; the families come back in
            // the listed order.
            AppContext.SetData(ProductVersionProvider.SettingName, "Secure, Standard");
            Assert.Equal(new[] { FamilyType.Secure, FamilyType.Standard }, provider.GetProductVersionsDeployed().ToArray());
            // Setting it back to null restores the process-wide value for other tests, and a
            // missing setting gives null, not an empty list.
            AppContext.SetData(ProductVersionProvider.SettingName, null);
            Assert.Null(provider.GetProductVersionsDeployed());
        }
    }
}
