/*
 * Drives HardwareConfigurationController as a drag-and-drop editor. Drop stages DraggedDevice and
 * DragOverPosition, then a command adds, places, moves, replaces or removes, and the test checks
 * the PLC of the current project. A scripted View stands in for the dialogs: its fields fix the
 * answers to conflict, keep and loss questions and record what was asked, so each test can check
 * both the refused and the accepted path. Symbols are set through the context's address map, where
 * the module at bus index i takes addresses numbered i + 1, such as %I1.0 for Extensions[0].
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Hardware
{
    public class HardwareConfigurationControllerTests
    {
        /// <summary>
        /// Records what the controller shows and returns fixed answers. Conflicts are accepted only
        /// when AcceptConflicts is set, and Ask always answers Cancel. Each loss question appends
        /// "symbols" or "configuration" to Losses in call order before returning AcceptLoss.
        /// </summary>
        private class View : IModuleEditorView
        {
            public bool AcceptConflicts;
            /// <summary>
            /// By default both configuration and symbols with comments are kept on a conversion.
            /// </summary>
            public ConversionType Keep = ConversionType.Configuration | ConversionType.SymbolAndComment;
            public List<string> Conflicts;
            public List<string> Uncompatible;

            public bool DisplayConflictList(List<string> conflictList) { Conflicts = conflictList; return AcceptConflicts; }
            public void DisplayUncompatibleExpansion(string cpuReference, IEnumerable<string> uncompatibleExpansions) { Uncompatible = uncompatibleExpansions.ToList(); }
            public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses) { return QuestionResponses.Cancel; }
            public bool IsConfigurationApplyable() { return false; }
            public void AskApplyMappingChanges() { }
            public ConversionType AskKeepConfigurationSymbolAndComment(ConversionType conversionType) { return Keep; }
            public bool AcceptLoss;
            public List<string> Losses = new List<string>();
            public bool AskReplaceModuleLoosingSymbolOrCommentConfirmation(string sourceModuleRef, string destModuleRef) { Losses.Add("symbols"); return AcceptLoss; }
            public bool AskReplaceModuleLoosingConfigurationConfirmation(string sourceModuleRef, string destModuleRef) { Losses.Add("configuration"); return AcceptLoss; }
            public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false) { }
        }

        /// <summary>
        /// Installs a fresh context and replaces the empty CPU with the given one, using -1 as the
        /// drop position, as every CPU drop here does.
        /// </summary>
        private static HardwareConfigurationController NewController(View view, string cpu)
        {
            new HardwareTestContext();
            var controller = new HardwareConfigurationController { AttachedView = view };
            Drop(controller, new CpuDeviceObject { Reference = cpu }, -1);
            controller.ReplaceCpuCommandExecute();
            return controller;
        }

        /// <summary>
        /// Only stages the drag; nothing changes until a command runs, and the staged device stays
        /// set for later commands.
        /// </summary>
        private static void Drop(HardwareConfigurationController controller, DeviceObject device, int position)
        {
            controller.DraggedDevice = device;
            controller.DragOverPosition = position;
        }

        /// <summary>
        /// Read on every access, so it follows the project each test reinstalls.
        /// </summary>
        private static Plc CurrentPlc
        {
            get { return SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc; }
        }

        [Fact]
        public void ANewProjectStartsWithThePreferredCpuOrElseTheCatalogsFirstCpu()
        {
            new HardwareTestContext();
            // CPU40E names a CPU, so it is used, with 24 inputs and an internal RTC; TM3-DI8 is a
            // module, so the catalog's first CPU, CPU16R, is used instead.
            var preferred = HardwareConfigurationController.CreateNewProjectCpu("CPU40E");
            Assert.Equal(24, preferred.DigitalInputs.Count);
            Assert.True(preferred.TechnicalConfiguration.InternalRtc);

            var first = HardwareConfigurationController.CreateNewProjectCpu("TM3-DI8");
            Assert.Equal("CPU16R", first.Reference);
            Assert.False(first.TechnicalConfiguration.InternalRtc);
        }

        [Fact]
        public void AddingAModuleInsertsItAtTheDropPositionUpToTheCpuMaximum()
        {
            var controller = NewController(new View(), "CPU16R");
            // Each module is dropped at position 0, so each goes before the others and the bus
            // ends in the reverse of insertion order.
            foreach (var reference in new[] { "TM3-DI8", "TM3-DQ8", "TM3-AI4" })
            {
                Drop(controller, new ModuleExtensionObject { Reference = reference }, 0);
                Assert.True(controller.AddExtensionCommandCanExecute());
                controller.AddExtensionCommandExecute();
            }

            Assert.Equal(new[] { "TM3-AI4", "TM3-DQ8", "TM3-DI8" }, CurrentPlc.Extensions.Select(m => m.Reference));
            // Position 3 appends a fourth module; a fifth is then refused on CPU16R.
            Drop(controller, new ModuleExtensionObject { Reference = "TM3-AQ2" }, 3);
            controller.AddExtensionCommandExecute();
            Drop(controller, new ModuleExtensionObject { Reference = "TM3-DI8" }, 4);
            Assert.False(controller.AddExtensionCommandCanExecute());
        }

        [Fact]
        public void AModuleOfAFamilyTheCpuDoesNotTakeCannotBeAdded()
        {
            var controller = NewController(new View(), "CPU16R");
            // CPU16R refuses TM2-DI8, while the next test shows CPU24T accepts it.
            Drop(controller, new ModuleExtensionObject { Reference = "TM2-DI8" }, 0);
            Assert.False(controller.AddExtensionCommandCanExecute());
        }

        [Fact]
        public void ReplacingTheCpuByOneThatDoesNotTakeTheModulesIsRefused()
        {
            var view = new View();
            var controller = NewController(view, "CPU24T");
            Drop(controller, new ModuleExtensionObject { Reference = "TM2-DI8" }, 0);
            controller.AddExtensionCommandExecute();

            Drop(controller, new CpuDeviceObject { Reference = "CPU16R" }, -1);
            controller.ReplaceCpuCommandExecute();

            // The replace is refused: the view receives the modules the new CPU cannot take, and
            // CPU24T stays.
            Assert.Equal(new[] { "TM2-DI8" }, view.Uncompatible);
            Assert.Equal("CPU24T", CurrentPlc.Cpu.Reference);
        }

        [Fact]
        public void ReplacingTheCpuAsksBeforeRemovingWhatTheNewOneHasNoPlaceFor()
        {
            var view = new View();
            var controller = NewController(view, "CPU40E");
            Drop(controller, new CartridgeObject { Reference = "CART-SL" }, 200);
            Assert.True(controller.PlaceCartridgeCommandCanExecute());
            controller.PlaceCartridgeCommandExecute();
            for (var i = 0; i < 5; i++)
            {
                Drop(controller, new ModuleExtensionObject { Reference = "TM3-DI8" }, i);
                controller.AddExtensionCommandExecute();
            }

            // With a cartridge and five modules on CPU40E, the switch to CPU16R conflicts with the
            // cartridge and the modules past its limit.
            Drop(controller, new CpuDeviceObject { Reference = "CPU16R" }, -1);
            controller.ReplaceCpuCommandExecute();
            // Each conflicting reference is listed once, even though five TM3-DI8 are on the bus;
            // the view declined, so CPU40E stays.
            Assert.Equal(new[] { "CART-SL", "TM3-DI8" }, view.Conflicts);
            Assert.Equal("CPU40E", CurrentPlc.Cpu.Reference);

            view.AcceptConflicts = true;
            // CPU16R is still the staged device, so no new Drop is needed; this time the view
            // accepts, the cartridge is removed, and the bus is cut to four modules.
            controller.ReplaceCpuCommandExecute();
            Assert.Equal("CPU16R", CurrentPlc.Cpu.Reference);
            Assert.Null(CurrentPlc.Cartridge2);
            Assert.Equal(4, CurrentPlc.Extensions.Count);
        }

        [Fact]
        public void RemovingTheSelectedModuleTakesItOffTheBus()
        {
            var controller = NewController(new View(), "CPU24T");
            Drop(controller, new ModuleExtensionObject { Reference = "TM3-DI8" }, 0);
            controller.AddExtensionCommandExecute();
            Drop(controller, new ModuleExtensionObject { Reference = "TM3-DQ8" }, 1);
            controller.AddExtensionCommandExecute();
            // %Q2.0 is the first output of the module at index 1, TM3-DQ8.
            SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%Q2.0", false).Symbol = "LAMP";

            controller.SelectedIndex = 0;
            Assert.True(controller.RemoveDeviceCommandCanExecute());
            // Removing TM3-DI8 at index 0 moves TM3-DQ8 to index 0, and LAMP goes with it, so the
            // symbol follows the module rather than the old address.
            controller.RemoveDeviceCommandExecute();

            Assert.Equal(new[] { "TM3-DQ8" }, CurrentPlc.Extensions.Select(m => m.Reference));
            Assert.Equal("LAMP", CurrentPlc.Extensions[0].DigitalOutputs[0].Symbol);
            Assert.False(controller.RemoveDeviceCommandCanExecute());
        }

        [Fact]
        public void TheNewCpuKeepsWhatTheUserAnswersToKeep()
        {
            // The first switch keeps only symbols and comments, so the filter resets to 0 and
            // START stays. The second switch keeps only configuration, so the filter stays 12 and
            // the symbol is emptied.
            var view = new View { Keep = ConversionType.SymbolAndComment };
            var controller = NewController(view, "CPU24T");
            CurrentPlc.Cpu.DigitalInputs[0].Filter = 12;
            CurrentPlc.Cpu.DigitalInputs[0].Symbol = "START";
            Drop(controller, new CpuDeviceObject { Reference = "CPU40E" }, -1);
            controller.ReplaceCpuCommandExecute();
            Assert.Equal(0, CurrentPlc.Cpu.DigitalInputs[0].Filter);
            Assert.Equal("START", CurrentPlc.Cpu.DigitalInputs[0].Symbol);

            CurrentPlc.Cpu.DigitalInputs[0].Filter = 12;
            view.Keep = ConversionType.Configuration;
            Drop(controller, new CpuDeviceObject { Reference = "CPU24T" }, -1);
            controller.ReplaceCpuCommandExecute();
            Assert.Equal(12, CurrentPlc.Cpu.DigitalInputs[0].Filter);
            Assert.Empty(CurrentPlc.Cpu.DigitalInputs[0].Symbol);
        }

        [Fact]
        public void AReplacingModuleKeepsWhatTheUserAnswersToKeepAndAsksBeforeLosingTheRest()
        {
            var view = new View { Keep = ConversionType.Configuration };
            var controller = NewController(view, "CPU24T");
            Drop(controller, new ModuleExtensionObject { Reference = "TM3-DI8" }, 0);
            controller.AddExtensionCommandExecute();
            CurrentPlc.Extensions[0].DigitalInputs[0].Filter = 12;
            SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%I1.0", false).Symbol = "START";

            Drop(controller, new ModuleExtensionObject { Reference = "TM2-DI8" }, 0);
            // With false, ReplaceExpansion puts the staged module in place of the target. Keeping
            // only configuration carries the filter over, drops the START symbol at %I1.0, and
            // asks no loss question.
            controller.ReplaceExpansion(false, (ModuleExtensionObject)CurrentPlc.Extensions[0]);
            Assert.Equal(12, CurrentPlc.Extensions[0].DigitalInputs[0].Filter);
            Assert.Empty(SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%I1.0", false).Symbol);
            Assert.Empty(view.Losses);

            CurrentPlc.Extensions[0].DigitalInputs[0].Comment = "start button";
            Drop(controller, new ModuleExtensionObject { Reference = "TM3-DQ8" }, 0);
            // An input module becoming an output module asks about losing configuration; the first
            // run is declined there, so TM2-DI8 stays and no symbols question follows.
            controller.ReplaceExpansion(false, (ModuleExtensionObject)CurrentPlc.Extensions[0]);
            Assert.Equal("TM2-DI8", CurrentPlc.Extensions[0].Reference);

            view.AcceptLoss = true;
            controller.ReplaceExpansion(false, (ModuleExtensionObject)CurrentPlc.Extensions[0]);
            Assert.Equal("TM3-DQ8", CurrentPlc.Extensions[0].Reference);
            // The accepted run asks about configuration again, then, since a comment is present,
            // about symbols, which gives the three recorded answers.
            Assert.Equal(new[] { "configuration", "configuration", "symbols" }, view.Losses);
        }

        [Fact]
        public void AModuleDraggedOnTheBusMovesThereOrReplacesTheModuleItIsDroppedOn()
        {
            var view = new View();
            var controller = NewController(view, "CPU24T");
            foreach (var reference in new[] { "TM3-DI8", "TM3-DQ8", "TM3-AI4" })
            {
                // Dropping at Extensions.Count appends, so the bus keeps insertion order.
                Drop(controller, new ModuleExtensionObject { Reference = reference }, CurrentPlc.Extensions.Count);
                controller.AddExtensionCommandExecute();
            }

            SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%Q2.0", false).Symbol = "LAMP";
            controller.SelectedIndex = 1;
            // Dropping index 1's own module at position 2 moves TM3-DQ8 from index 1 to index 2,
            // and LAMP moves from %Q2.0 to %Q3.0.
            Drop(controller, CurrentPlc.Extensions[1], 2);
            Assert.True(controller.MoveExtensionCommandCanExecute());
            controller.MoveExtensionCommandExecute();
            Assert.Equal(new[] { "TM3-DI8", "TM3-AI4", "TM3-DQ8" }, CurrentPlc.Extensions.Select(m => m.Reference));
            Assert.Equal("LAMP", SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%Q3.0", false).Symbol);

            Drop(controller, CurrentPlc.Extensions[2], 0);
            // With true, the dragged TM3-DQ8 takes the place of TM3-DI8 at index 0 and leaves its
            // old slot. The first try is declined at the configuration question, so all three
            // modules remain.
            controller.ReplaceExpansion(true, (ModuleExtensionObject)CurrentPlc.Extensions[0]);
            Assert.Equal(3, CurrentPlc.Extensions.Count);
            view.AcceptLoss = true;
            controller.ReplaceExpansion(true, (ModuleExtensionObject)CurrentPlc.Extensions[0]);
            Assert.Equal(new[] { "TM3-DQ8", "TM3-AI4" }, CurrentPlc.Extensions.Select(m => m.Reference));
            // After the accepted replace, TM3-DQ8 is at index 0, so LAMP now sits at %Q1.0, and
            // each run asked one configuration question.
            Assert.Equal("LAMP", SoMachineBasicContext.Instance.PlcObjects.GetPlcObject("%Q1.0", false).Symbol);
            Assert.Equal(new[] { "configuration", "configuration" }, view.Losses);
        }

        [Fact]
        public void ConsumptionSumsTheModulesOnTheBusThatFeedsThem()
        {
            var controller = NewController(new View(), "CPU24T");
            var modules = new[] { "TM3-DQ8", "TM3-AI4", "TM3-XTRA", "TM3-AQ2" };
            for (var i = 0; i < modules.Length; i++)
            {
                Drop(controller, new ModuleExtensionObject { Reference = modules[i] }, i);
                controller.AddExtensionCommandExecute();
            }

            // One cartridge is placed in addition to the four bus modules.
            Drop(controller, new CartridgeObject { Reference = "CART-AI2" }, 100);
            controller.PlaceCartridgeCommandExecute();

            var plc = controller.PlcViewModel;
            // The CPU's totals and the expander's totals are asserted separately, with TM3-XTRA at
            // index 2 flagged as the expander. The test's name ties each total to the bus that
            // feeds the modules.
            Assert.Equal(520, plc.Power5VCapacities);
            Assert.Equal(30 + 25 + 40, plc.Power5VTotalConsumption);
            Assert.Equal(40 + 35, plc.Power24VTotalConsumption);
            Assert.Equal(450, plc.ExpanderPower5VCapacities);
            Assert.Equal(45, plc.ExpanderPower5VTotalConsumption);
            Assert.Equal(60, plc.ExpanderPower24VTotalConsumption);
            Assert.True(plc.ModuleDeviceViewModels[2].IsExpander);
        }

        [Fact]
        public void TheGraphicOffersThePortsOfTheCurrentCpuOnly()
        {
            var controller = NewController(new View(), "CPU16R");
            var cpu = controller.PlcViewModel.CpuDeviceViewModel;
            Assert.True(cpu.HasSerialLine1 && !cpu.HasSerialLine2 && !cpu.HasEthernet);

            Drop(controller, new CpuDeviceObject { Reference = "CPU40E" }, -1);
            controller.ReplaceCpuCommandExecute();
            cpu = controller.PlcViewModel.CpuDeviceViewModel;
            Assert.True(cpu.HasSerialLine2 && cpu.HasEthernet);
        }
    }
}
