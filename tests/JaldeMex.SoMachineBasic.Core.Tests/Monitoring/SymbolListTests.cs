/*
 * Checks symbol file parsing and writing, importing symbols into a program, and applying edits
 * from the symbol list. SymbolFile.Parse takes lines and a separator, and adds a report entry for
 * each rejected line; Write produces lines that Parse reads back. SymbolListController imports
 * parsed symbols and applies grid edits to the current project, and applied symbols reach ladder
 * view models with the same address.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    public class SymbolListTests
    {
        [Fact]
        public void ParseSkipsHeaderReadsQuotedFieldsAndReportsMalformedLines()
        {
            var report = new List<ReportMessage>();
            var lines = new[] { "Address;Symbol;Comment", "%mw3;Speed;\"a; b\"", "%MW4;Speed", "%X1;Foo", "%M1;1abc", "%M2" , "%Q0.1;Motor" };

            var symbols = SymbolFile.Parse(lines, ';', report);

            // Addresses come back upper-cased, so %mw3 is read as %MW3.
            Assert.Equal(new[] { "%MW3", "%Q0.1" }, symbols.Select(s => s.Address));
            Assert.Equal("a; b", symbols[0].Comment);
            // Each report starts with its 1-based file line, counting the header.
            Assert.Equal(new[] { "Line 3", "Line 4", "Line 5", "Line 6" }, report.Select(r => r.Message.Split(':')[0]));
        }

        [Fact]
        public void WrittenFileReadsBackTheSameSymbols()
        {
            var symbols = new[] { new SymbolEntity { Address = "%M1", Symbol = "Run", Comment = "x,\"y\"" } };

            // The comment contains both the separator and quote marks, so the written field must
            // survive quoting for Parse to return it unchanged.
            var read = SymbolFile.Parse(SymbolFile.Write(symbols, ',', true, true), ',', new List<ReportMessage>());

            Assert.Equal("x,\"y\"", read.Single().Comment);
        }

        [Fact]
        public void DeltaImportKeepsOtherSymbolsAndRefusesASymbolUsedElsewhere()
        {
            var program = new SoftwareConfiguration();
            program.Symbols.Add(new SymbolEntity { Address = "%M1", Symbol = "Run" });
            program.Symbols.Add(new SymbolEntity { Address = "%M2", Symbol = "Stop" });
            var report = new List<ReportMessage>();

            // Delta mode renames %M2 to Halt and keeps %M1 as Run. It refuses %M3 because %M1
            // already uses Run, which adds one report.
            SymbolListController.ImportSymbols(program, new[] { new SymbolEntity { Address = "%M2", Symbol = "Halt" }, new SymbolEntity { Address = "%M3", Symbol = "Run" } }, SymbolImportMode.Delta, report);

            Assert.Equal(new[] { "Run", "Halt" }, program.Symbols.Select(s => s.Symbol));
            Assert.Single(report);
        }

        [Fact]
        public void ApplyKeepsValidEditsAndLeavesADuplicateSymbolPending()
        {
            var project = ProgramSamples.ProjectWithRungs("LD %M1\nST %M2");
            var controller = new SymbolListController();
            controller.UpdateSymbolsList();
            controller.SymbolListItemViewModels[0].Symbol = "Run";
            // Differs from Run only by case, so it counts as a duplicate.
            controller.SymbolListItemViewModels[1].Symbol = "run";

            controller.ApplyAllCommandExecute();

            Assert.Equal(new[] { "%M1" }, project.SoftwareConfiguration.Symbols.Select(s => s.Address));
            // The refused row stays modified, still pending for a later apply.
            Assert.True(controller.SymbolListItemViewModels[1].IsModified);
        }

        [Fact]
        public void SymbolAppliedOrTakenAwayReachesTheLadderContactOfItsAddress()
        {
            ProgramSamples.ProjectWithRungs("LD %I0.0\nST %Q0.0");
            // The contact view model exists before the apply, so the symbol must reach a view that
            // is already built.
            var contact = new LadderContactOrCoilViewModel(new LadderEntity { ElementType = ProgramElementTypes.NormalContact, Address = "%I0.0" }, null);
            var controller = new SymbolListController();
            controller.UpdateSymbolsList();
            var item = controller.SymbolListItemViewModels.Single(i => i.BaseObject.Address == "%I0.0");

            item.Symbol = "START_BTN";
            controller.ApplyAllCommandExecute();
            Assert.Equal("START_BTN", contact.BaseObject.Symbol);

            // Clearing the symbol and applying again also clears it on the contact.
            item.Symbol = string.Empty;
            controller.ApplyAllCommandExecute();
            Assert.Equal(string.Empty, contact.BaseObject.Symbol);
        }
    }
}
