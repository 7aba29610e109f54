using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    public class ProgramMessagesTests
    {
        [Fact]
        public void CheckMarksTheProjectBuiltAndGroupsMessagesByTaskPouAndRung()
        {
            var project = ProgramSamples.ProjectWithRungs("LD %M1\nBAD");
            var free = new FreePou { Name = "Sub" };
            free.RungEntities.Add(new RungEntity { Name = "Init" });
            project.SoftwareConfiguration.FreePous.Add(free);
            var service = new DebugMessageService();

            service.CheckProgram(project);

            Assert.True(project.IsBuilt);
            var messages = service.AllMessages.Select(m => new DebugMessageViewModel(m)).ToList();
            Assert.Equal(new[] { "MAST - Main", "FREE - Sub" }, messages.Select(m => m.FirstGroupName));
            Assert.Equal(new[] { "Rung 0", "Init" }, messages.Select(m => m.SecondGroupName));
            Assert.True(messages[0].SectionRank > messages[1].SectionRank);
            Assert.Single(service.AllMessagesError);
            Assert.Equal(MessageLevel.Warning, messages[1].MessageBase.Level);
        }
    }
}
