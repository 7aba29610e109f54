/*
 * Checks how program checks become grouped debug messages and how they match cross-reference
 * results. DebugMessageService.CheckProgram validates the project, marks it built and keeps the
 * messages. DebugMessageViewModel then gives each message a task-and-POU group name, a rung group
 * name and a rank. Ladder rungs are checked for elements not joined to the left rail and an
 * output. Grafcet step actions are named by their step in both messages and search results.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    public class ProgramMessagesTests
    {
        [Fact]
        public void CheckMarksTheProjectBuiltAndGroupsMessagesByTaskPouAndRung()
        {
            // The master POU Main has one rung, and its BAD line gives the only error.
            var project = ProgramSamples.ProjectWithRungs("LD %M1\nBAD");
            var free = new FreePou { Name = "Sub" };
            // A free POU rung with no code gives a warning, grouped under the rung's name rather
            // than its index.
            free.RungEntities.Add(new RungEntity { Name = "Init" });
            project.SoftwareConfiguration.FreePous.Add(free);
            var service = new DebugMessageService();

            service.CheckProgram(project);

            Assert.True(project.IsBuilt);
            var messages = service.AllMessages.Select(m => new DebugMessageViewModel(m)).ToList();
            Assert.Equal(new[] { "MAST - Main", "FREE - Sub" }, messages.Select(m => m.FirstGroupName));
            Assert.Equal(new[] { "Rung 0", "Init" }, messages.Select(m => m.SecondGroupName));
            // The master POU's error ranks above the free POU's warning.
            Assert.True(messages[0].SectionRank > messages[1].SectionRank);
            Assert.Single(service.AllMessagesError);
            Assert.Equal(MessageLevel.Warning, messages[1].MessageBase.Level);
        }

        [Fact]
        public void IncompleteLadderRungIsAnErrorNamingItsElementsWhichCrossReferencesFind()
        {
            var project = ProgramSamples.ProjectWithRungs();
            var first = new IlLadderPou();
            var second = new IlLadderPou();
            project.SoftwareConfiguration.MastPous[0] = first;
            project.SoftwareConfiguration.MastPous.Add(second);
            // Group names use PouIndex, not list position, so the two POUs appear as 2 and 5.
            first.PouIndex = 2;
            second.PouIndex = 5;
            var incomplete = new RungEntity();
            // These two elements are left unjoined; the expected message names the contact and its
            // position.
            incomplete.LadderEntities.Add(new LadderEntity { ElementType = ProgramElementTypes.NormalContact, Address = "%I0.0", Connections = Connections.Horizontal });
            incomplete.LadderEntities.Add(new LadderEntity { ElementType = ProgramElementTypes.Coil, Column = 10, Address = "%Q0.1", Connections = Connections.Left });
            var complete = new RungEntity { IlCode = "LD %I0.0\nST %Q0.0" };
            foreach (var element in LadderIlConverter.ToLadder(complete.IlCode.Split('\n'), 11))
            {
                complete.LadderEntities.Add(element);
            }

            first.RungEntities.Add(incomplete);
            first.RungEntities.Add(complete);
            second.RungEntities.Add(new RungEntity());

            var messages = ProgramValidator.Validate(project.SoftwareConfiguration).Select(m => new DebugMessageViewModel(m)).ToList();
            var controller = new CrossReferencesController { SearchOptions = SearchOptions.Program };
            controller.SearchReferences("%I0.0");

            // Two errors come from POU 2's incomplete rung and one warning from the empty rung in
            // POU 5.
            Assert.Equal(new[] { "MAST - 2", "MAST - 2", "MAST - 5" }, messages.Select(m => m.FirstGroupName));
            Assert.Equal(new[] { MessageLevel.Error, MessageLevel.Error, MessageLevel.Warning }, messages.Select(m => m.MessageBase.Level));
            Assert.Equal("%I0.0 at row 1, column 1 is not joined to the left rail and an output.", messages[0].Text);
            // The search finds the contact both in the incomplete rung, which has ladder elements
            // but no IL, and in the complete one.
            Assert.Equal(new[] { incomplete, complete }, controller.SearchResults.Select(r => r.Location.Rung));
        }

        [Fact]
        public void MessagesAndCrossReferencesOfAGrafcetStepsActionNameTheStep()
        {
            var project = ProgramSamples.ProjectWithRungs();
            var grafcet = new GrafcetPou { PouIndex = 1 };
            var first = new GrafcetStepPou { StepNumber = 0 };
            var second = new GrafcetStepPou { StepNumber = 1 };
            first.RungEntities.Add(new RungEntity());
            var action = new RungEntity();
            action.LadderEntities.Add(new LadderEntity { ElementType = ProgramElementTypes.NormalContact, Address = "%M5", Connections = Connections.Horizontal });
            second.RungEntities.Add(action);
            // Step 0 holds an empty rung and step 1 an action with an unjoined contact, each
            // wrapped as a Grafcet node.
            grafcet.Elements.Add(new GrafcetNodeStep(first));
            grafcet.Elements.Add(new GrafcetNodeStep(second));
            project.SoftwareConfiguration.MastPous[0] = grafcet;

            var messages = ProgramValidator.Validate(project.SoftwareConfiguration).Select(m => new DebugMessageViewModel(m)).ToList();
            var controller = new CrossReferencesController { SearchOptions = SearchOptions.Program };
            controller.SearchReferences("%M5");

            // Distinct collapses repeated group names, so only the set of step-and-rung groups is
            // compared.
            Assert.Equal(new[] { "Step 0 - Rung 0", "Step 1 - Rung 0" }, messages.Select(m => m.SecondGroupName).Distinct());
            // The search result names the POU index and the step that owns the action.
            Assert.Equal("MAST - 1 - Step 1", controller.SearchResults.Single().PouName);
        }
    }
}
