/*
 * Round-trips a project through the project file. It builds a project with a CPU, a name, a
 * password, an instruction-list and ladder POU, a Grafcet POU with two linked steps, a timer
 * symbol, a display page and a report margin, then saves it, reads the saved text and opens the
 * file. The handler on the saved project counts one NewProjectLoaded across Save and Open, and the
 * opened project becomes the current one. Written again, the opened project gives the saved text
 * except for IsPasswordLocked, which is true on the opened copy.
 */
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.ProjectFiles
{
    public class ProjectFileTests
    {
        [Fact]
        public void ProjectIsWrittenAndReadBackWhole()
        {
            // The hardware test context is built for its effect on the current project, which is
            // read on the next line.
            new Hardware.HardwareTestContext();
            var project = SoMachineBasicContext.Instance.CurrentProject;
            project.HardwareConfiguration.Plc.Cpu = HardwareConfigurationController.CreateNewProjectCpu(null);
            project.GlobalProperties.ProjectInformations.ProjectName = "Line";
            project.GlobalProperties.ProjectProtection.SetPassword("pw", true);
            var pou = new FreePou { Name = "Main" };
            pou.RungEntities.Add(new RungEntity { IlCode = "LD %I0.0\nST %Q0.0" });
            pou.RungEntities[0].LadderEntities.Add(new LadderEntity { ElementType = ProgramElementTypes.NormalContact, Address = "%I0.0", Column = 1 });
            project.SoftwareConfiguration.MastPous.Add(pou);
            var grafcet = new GrafcetPou();
            project.SoftwareConfiguration.MastPous.Add(grafcet);
            var controller = new GrafcetController(grafcet);
            controller.InsertLink(controller.AddStep(0, 0), controller.AddStep(1, 0));
            // Two timers are allocated, and only the second is given a symbol.
            new MappingService().Allocate(project.SoftwareConfiguration.Timers, ProgramTreeItemType.Timer, 2);
            project.SoftwareConfiguration.Timers[1].Symbol = "Delay";
            project.DisplayConfiguration.Pages.Add(new KP_Page { Id = 20, Name = "Alarms", Title = "Current alarms" });
            project.ReportConfiguration.PageSetup.Left = 77;
            // The file sits in the temp folder under the name "project" plus the file extension,
            // and the opened project's Name is that file name.
            var path = Path.Combine(Path.GetTempPath(), "project" + ProjectFile.Extension);
            var loaded = 0;
            project.NewProjectLoaded += (s, e) => loaded++;
            ProjectFile.Save(project, path);
            var text = File.ReadAllText(path);
            var opened = ProjectFile.Open(path);

            Assert.Same(opened, SoMachineBasicContext.Instance.CurrentProject);
            Assert.Equal(1, loaded);
            Assert.Equal("project.smbp", opened.Name);
            Assert.True(opened.IsPasswordLocked);
            // Write gives the file text. Turning the opened copy's lock flag back to false is the
            // only change needed for it to match the saved text character for character.
            Assert.Equal(text, ProjectFile.Write(opened).Replace("\"IsPasswordLocked\":true", "\"IsPasswordLocked\":false"));
            // Symbols holds just the one named timer; the timer without a symbol is not listed.
            Assert.Equal("Delay", opened.SoftwareConfiguration.Symbols.Single().Symbol);
        }
    }
}
