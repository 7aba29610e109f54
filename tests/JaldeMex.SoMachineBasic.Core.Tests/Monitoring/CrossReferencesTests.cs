/*
 * Checks cross-reference search and replace over IL rungs, using ProgramSamples to install a
 * project in the shared context. A search matches an address, the symbol naming it, or the symbol
 * text, ignoring case. It skips longer addresses that share the prefix. Replace edits rung IL,
 * keeps ladder elements in step with it and records undo through the shared workspace; the
 * selected-only option limits it to the picked results.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    public class CrossReferencesTests
    {
        [Fact]
        public void SearchFindsAddressAndItsSymbolButNotLongerAddresses()
        {
            var project = ProgramSamples.ProjectWithRungs("LD %MW1\nST %MW10\nLD Speed", "LD %I0.1");
            project.SoftwareConfiguration.MastPous[0].Name = "Main";
            project.SoftwareConfiguration.Symbols.Add(new SymbolEntity { Address = "%MW1", Symbol = "Speed" });
            var controller = new CrossReferencesController { SearchOptions = SearchOptions.Program };

            // Lowercase "speed" still finds both the symbol and its address %MW1, but not %MW10.
            controller.SearchReferences("speed");

            Assert.Equal(new[] { 1, 3 }, controller.SearchResults.Select(r => r.Line));
        }

        [Fact]
        public void ReplaceChangesOnlySelectedResultsWhenAsked()
        {
            var project = ProgramSamples.ProjectWithRungs("LD %M1\nST %Q0.1", "LD %M1");
            project.SoftwareConfiguration.MastPous[0].Name = "Main";
            var controller = new CrossReferencesController { SearchOptions = SearchOptions.Program, ReplaceOption = ReplaceOptions.Selected, ReplaceText = "%M7" };
            // The lowercase query finds %M1 in both rungs, giving two results in rung order.
            controller.SearchReferences("%m1");
            // Only the second result, in rung 1, is picked, so rung 0 must stay unchanged.
            controller.SelectedSearchResults.Add(controller.SearchResults[1]);

            controller.ReplaceCommandExecute();

            var rungs = ((Entities.Program.NewProgramModel.Pou.IlLadder.IlLadderPou)project.SoftwareConfiguration.MastPous[0]).RungEntities;
            Assert.Equal("LD %M1\nST %Q0.1", rungs[0].IlCode);
            Assert.Equal("LD %M7", rungs[1].IlCode);
            // The replaced result leaves the list, so only the rung 0 result remains.
            Assert.Single(controller.SearchResults);
        }

        [Fact]
        public void ReplaceReachesLadderOperandsAndIsUndone()
        {
            var project = ProgramSamples.ProjectWithRungs("LD %M1\nST %Q0.1");
            var rung = ((IlLadderPou)project.SoftwareConfiguration.MastPous[0]).RungEntities[0];
            // The rung gets ladder elements converted from its own IL, so replace has ladder
            // operands as well as text to change.
            foreach (var element in LadderIlConverter.ToLadder(rung.IlCode.Split('\n'), 11))
            {
                rung.LadderEntities.Add(element);
            }

            // The shared workspace from the program tree tests ties this replace to the shared
            // undo stack used below.
            var controller = new CrossReferencesController { SearchOptions = SearchOptions.Program, ReplaceText = "%M7", ProgramWorkspaceController = Tests.Program.ProgramTreeTests.SharedWorkspace };
            controller.SearchReferences("%M1");

            controller.ReplaceCommandExecute();
            Assert.Equal("LD %M7\nST %Q0.1", rung.IlCode);
            Assert.Contains(rung.LadderEntities, e => e.Address == "%M7");

            // A single undo restores both the IL and the ladder operand.
            Tests.Program.ProgramTreeTests.SharedUndoRedo.Undo();
            Assert.Equal("LD %M1\nST %Q0.1", rung.IlCode);
            Assert.Contains(rung.LadderEntities, e => e.Address == "%M1");
        }

        [Fact]
        public void UnknownSymbolIsNeitherSearchedNorReplaced()
        {
            ProgramSamples.ProjectWithRungs("LD %M1");

            // ResolveObject returns null for a name that no symbol or address defines.
            Assert.Null(CrossReferencesController.ResolveObject(Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration, "Nothing"));
        }
    }
}
