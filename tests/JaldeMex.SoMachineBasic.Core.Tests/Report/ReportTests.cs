/*
 * Tests report generation on projects built in memory. ReportContentBuilder turns a project and
 * the default definitions into titled sections of text lines, and ReportPageLayout places those
 * lines on pages with bookmarks and a contents page. Report choices are recorded by appending
 * SubReportConfiguration entries to the project before building. Other tests check the rung view
 * model, the choice defaults of ReportConfiguration and FileHelper.IsWritable. One test sets the
 * shared SoMachineBasicContext singleton, so these tests depend on running one after another.
 */
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Report;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Report
{
    public class ReportTests
    {
        /// <summary>
        /// Shared by every test; the tests index it by position, with Project information at 0,
        /// Hardware at 1 and Programming at 2, matching the order the first test expects.
        /// </summary>
        private static readonly ReportManagerConfiguration Definitions = ReportManagerConfiguration.CreateDefault();

        /// <summary>
        /// Flattens the built sections to their titles. With bomOnly true, only Hardware and its
        /// Bill of materials are built.
        /// </summary>
        private static string[] Titles(SoMachineBasicProject project, bool bomOnly = false)
        {
            return new ReportContentBuilder(project).Build(Definitions.SubReports, bomOnly).Select(s => s.Title).ToArray();
        }

        /// <summary>
        /// Appends an entry and replaces nothing, so each test calls it once per id. The option is
        /// stored as PrintOnlyUsedData, and each sub-report reads it its own way.
        /// </summary>
        private static void Choose(SoMachineBasicProject project, System.Guid id, bool isActivated, bool option = false)
        {
            project.ReportConfiguration.SubReportConfigurations.Add(new SubReportConfiguration { Id = id, IsActivated = isActivated, PrintOnlyUsedData = option });
        }

        [Fact]
        public void SectionsFollowTheDefinitionsParentFirstAndAllPrintWithoutChoice()
        {
            // A project with no entries prints everything, and each group title comes right before
            // its children: Hardware before Bill of materials and Hardware configuration, and
            // Programming before Program and Watch lists.
            Assert.Equal(new[] { "Project information", "Hardware", "Bill of materials", "Hardware configuration", "Programming", "Program", "Watch lists", "Display" },
                Titles(new SoMachineBasicProject()));
        }

        [Fact]
        public void DeactivatedSubReportIsLeftOutAndAGroupWithNoChildLeft()
        {
            var project = new SoMachineBasicProject();
            // Turning off Program and Watch lists empties Programming, so that title goes too.
            // Project information and Display have no children and vanish on their own ids.
            Choose(project, ReportManagerConfiguration.ProgramId, false);
            Choose(project, ReportManagerConfiguration.WatchListsId, false);
            Choose(project, ReportManagerConfiguration.ProjectPropertiesId, false);
            Choose(project, ReportManagerConfiguration.DisplayId, false);
            Assert.Equal(new[] { "Hardware", "Bill of materials", "Hardware configuration" }, Titles(project));
        }

        [Fact]
        public void BillOfMaterialsPrintsItsSubReportsWhateverTheChoices()
        {
            var project = new SoMachineBasicProject();
            // Even when deactivated, Bill of materials is printed in a bill-of-materials-only
            // report.
            Choose(project, ReportManagerConfiguration.BillOfMaterialsId, false);
            Assert.Equal(new[] { "Hardware", "Bill of materials" }, Titles(project, true));
        }

        [Fact]
        public void UsedOnlyOptionKeepsTheInputsWithASymbolOrAnEventSubroutine()
        {
            var project = new SoMachineBasicProject();
            var inputs = project.HardwareConfiguration.Plc.Cpu.DigitalInputs;
            inputs.Add(new DiscretInput { Address = "%I0.0", SubroutineNumber = "1" });
            inputs.Add(new DiscretInput { Address = "%I0.1" });
            inputs.Add(new DiscretInput { Address = "%I0.2", Symbol = "Start" });
            // Activated with the used-only option on.
            Choose(project, ReportManagerConfiguration.HardwareConfigurationId, true, true);

            var lines = new ReportContentBuilder(project).Build(Definitions.SubReports, false)
                .Single(s => s.SubReport.Guid == ReportManagerConfiguration.HardwareConfigurationId).Lines.Select(l => l.Text).ToList();
            // %I0.0 is kept for its event subroutine and %I0.2 for its symbol. %I0.1 has neither
            // and is dropped. Two spaces separate the address from what follows.
            Assert.Contains(lines, l => l.StartsWith("%I0.0  event subroutine 1"));
            Assert.Contains("%I0.2  Start", lines);
            Assert.DoesNotContain(lines, l => l.StartsWith("%I0.1"));
        }

        [Fact]
        public void HardwareInputsShareTheSymbolListsSymbols()
        {
            var project = new SoMachineBasicProject();
            var inputs = project.HardwareConfiguration.Plc.Cpu.DigitalInputs;
            inputs.Add(new DiscretInput { Address = "%I0.0" });
            inputs.Add(new DiscretInput { Address = "%I0.1", Symbol = "Stop" });
            // %I0.0 has no symbol of its own, so its name comes from this symbol-list entry.
            project.SoftwareConfiguration.Symbols.Add(new SymbolEntity { Address = "%I0.0", Symbol = "Start" });
            Choose(project, ReportManagerConfiguration.HardwareConfigurationId, true, true);

            var lines = new ReportContentBuilder(project).Build(Definitions.SubReports, false)
                .Single(s => s.SubReport.Guid == ReportManagerConfiguration.HardwareConfigurationId).Lines.Select(l => l.Text).ToList();
            Assert.Contains("%I0.0  Start", lines);
            Assert.Contains("%I0.1  Stop", lines);
            // Before the build, the symbol list held no entry for %I0.1. This passes only if
            // building the report gives the list an entry named after the input's own symbol.
            Assert.Equal("Stop", project.SoftwareConfiguration.Symbols.Single(s => s.Address == "%I0.1").Symbol);
        }

        [Fact]
        public void ProgramPrintsTheInstructionListUnlessItsOptionIsOff()
        {
            var project = new SoMachineBasicProject();
            var pou = new FreePou { Number = 3 };
            pou.RungEntities.Add(new RungEntity { Comment = "start", IlCode = "LD %I0.0\nST %Q0.0" });
            project.SoftwareConfiguration.FreePous.Add(pou);

            // Builds again on each call, so a choice added later takes effect. Trim drops the
            // indentation of the code lines.
            System.Func<string[]> program = () => new ReportContentBuilder(project).Build(Definitions.SubReports, false)
                .Single(s => s.SubReport.Guid == ReportManagerConfiguration.ProgramId).Lines.Select(l => l.Text.Trim()).ToArray();
            // With no entry for Program, the instruction list is printed.
            Assert.Contains("ST %Q0.0", program());
            // For Program, the option turned off hides the instruction list but still keeps the
            // rung comment.
            Choose(project, ReportManagerConfiguration.ProgramId, true, false);
            Assert.Contains("start", program());
            Assert.DoesNotContain("ST %Q0.0", program());
        }

        [Fact]
        public void LadderRungIsDrawnInItsHeightAndAnIlRungStaysText()
        {
            var project = new SoMachineBasicProject();
            var pou = new FreePou { Number = 3 };
            var ladder = new RungEntity { IlCode = "LD %I0.0\nST %Q0.0" };
            // This rung has ladder elements and the default language, so it is printed as one
            // diagram line that refers to the rung, and its IL text is left out. The second rung
            // is marked Il and prints its code indented by four spaces.
            ladder.LadderEntities.Add(new LadderEntity { ElementType = ProgramElementTypes.NormalContact, Address = "%I0.0" });
            pou.RungEntities.Add(ladder);
            pou.RungEntities.Add(new RungEntity { Language = LanguageType.Il, IlCode = "LD %I0.1\nST %Q0.1" });
            project.SoftwareConfiguration.FreePous.Add(pou);

            var section = new ReportContentBuilder(project).Build(Definitions.SubReports, false).Single(s => s.SubReport.Guid == ReportManagerConfiguration.ProgramId);
            var drawn = section.Lines.Single(l => l.DiagramRung != null);
            Assert.Same(ladder, drawn.DiagramRung);
            Assert.DoesNotContain(section.Lines, l => l.Text == "    ST %Q0.0");
            Assert.Contains(section.Lines, l => l.Text == "    ST %Q0.1");

            // The next placed line must start exactly the diagram's height below it, so the layout
            // moves down by each line's own height.
            drawn.Height = 150;
            var layout = new ReportPageLayout(new PageSetup());
            layout.Layout(new[] { section });
            var placed = layout.Pages.SelectMany(p => p.Lines).ToList();
            var next = placed[placed.FindIndex(l => l.Line == drawn) + 1];
            Assert.Equal(150, next.Top - placed.Single(l => l.Line == drawn).Top);
        }

        [Fact]
        public void ARungDrawnOutOfItsPouAllocatesNoFunctionBlock()
        {
            var project = new SoMachineBasicProject();
            // Points the shared context at this project, whose timer list must still be empty
            // after the controller is built.
            SoMachineBasicContext.Instance.CurrentProject = project;
            var rung = new RungEntity();
            rung.LadderEntities.Add(new LadderEntity { ElementType = ProgramElementTypes.Timer, Address = "%TM2" });
            // The timer is the rung's only element and comes back as a function block view model,
            // which has no PLC object and adds no timer.
            var block = (LadderFunctionBlockViewModel)new RungController(rung, null).LadderElements.Single();

            Assert.Null(block.PlcObject);
            Assert.Empty(project.SoftwareConfiguration.Timers);
        }

        [Fact]
        public void DisplayPrintsThePagesOfTheProjectByNumber()
        {
            var project = new SoMachineBasicProject();
            // The pages are added out of order. They are printed in Id order as "Id - Name", and
            // the title goes on its own line.
            project.DisplayConfiguration.Pages.Add(new KP_Page { Id = 20, Name = "Alarms", Title = "Current alarms" });
            project.DisplayConfiguration.Pages.Add(new KP_Page { Id = 10, Name = "Tanks" });

            var lines = new ReportContentBuilder(project).Build(Definitions.SubReports, false)
                .Single(s => s.SubReport.Guid == ReportManagerConfiguration.DisplayId).Lines.Select(l => l.Text.Trim()).ToList();
            Assert.True(lines.FindIndex(l => l.StartsWith("10 - Tanks")) < lines.FindIndex(l => l.StartsWith("20 - Alarms")));
            Assert.Contains("Current alarms", lines);
        }

        [Fact]
        public void LayoutKeepsInsideTheMarginsAndBookmarksTheTitlesPage()
        {
            // From the assertions below, the page is 1169 high and 827 wide. Here that leaves 1000
            // for text, at 20 a line.
            var setup = new PageSetup { Top = 100, Bottom = 69, Left = 80, Right = 80 };
            // The third argument is the level. Level 1 indents the second section by LevelIndent
            // and nests its bookmark under the first.
            var first = new ReportSection(Definitions.SubReports[0], "First", 0);
            for (int i = 0; i < 49; i++)
            {
                first.Add("line " + i);
            }

            var second = new ReportSection(Definitions.SubReports[1], "Second", 1);
            second.Add("last");
            var layout = new ReportPageLayout(setup);
            layout.Layout(new[] { first, second });

            // (1169 - 100 - 69) / 20 = 50 lines a page: the title and 49 lines fill the first one.
            Assert.Equal(2, layout.Pages.Count);
            Assert.Equal(50, layout.Pages[0].Lines.Count);
            var top = layout.Pages[1].Lines[0];
            // The second section starts a fresh page at the top margin.
            Assert.Equal(100, top.Top);
            Assert.Equal(80 + ReportPageLayout.LevelIndent, top.Left);
            // 827 less both 80 margins and the indent.
            Assert.Equal(827 - 160 - ReportPageLayout.LevelIndent, top.Width);
            Assert.Equal(0, layout.Bookmarks[0].PageIndex);
            Assert.Equal(1, layout.Bookmarks[0].Children.Single().PageIndex);
        }

        [Fact]
        public void BillOfMaterialsCountsTheDevicesOfEachReference()
        {
            var project = new SoMachineBasicProject();
            var plc = project.HardwareConfiguration.Plc;
            plc.Cpu.Reference = "CPU24";
            plc.Extensions.Add(new ModuleExtensionObject { Reference = "DI16" });
            plc.Extensions.Add(new ModuleExtensionObject { Reference = "DI16" });

            // Index 1 is Bill of materials, after its Hardware parent. Devices sharing a reference
            // are counted as one line, "count x reference".
            var lines = new ReportContentBuilder(project).Build(Definitions.SubReports, true)[1].Lines.Select(l => l.Text);
            Assert.Equal(new[] { "1 x CPU24", "2 x DI16" }, lines);
        }

        [Fact]
        public void ReportStartsWithACoverThenTheContentsWithEachSectionsPageNumber()
        {
            var sections = new ReportContentBuilder(new SoMachineBasicProject()).Build(Definitions.SubReports, true);
            // Page 0 is a cover holding only the given title. Page 1 lists the contents, and the
            // sections follow from page 2.
            var layout = ReportPageLayout.LayoutReport(new PageSetup(), "Plant", "Contents", sections);

            Assert.Equal(new[] { "Plant" }, layout.Pages[0].Lines.Select(l => l.Line.Text));
            // Contents entries show one-based page numbers, so the zero-based page index 2 reads
            // as 3. The child is indented by four spaces and shares its parent's page.
            Assert.Equal(new[] { "Contents", "Hardware  3", "    Bill of materials  3" }, layout.Pages[1].Lines.Select(l => l.Line.Text));
            Assert.Equal("Hardware", layout.Pages[2].Lines[0].Line.Text);
            // Only the level-0 section is a root bookmark.
            Assert.Equal(2, layout.Bookmarks.Single().PageIndex);
        }

        [Fact]
        public void UnactivatedSubReportIsOnlyAnAbsentChoice()
        {
            var configuration = new ReportConfiguration();
            var id = ReportManagerConfiguration.WatchListsId;
            // With no entry, a sub-report is activated and GetOption returns the default passed
            // in.
            Assert.True(configuration.IsActivated(id));
            Assert.True(configuration.GetOption(id, true));
            // A bare entry has IsActivated and the option false. Once it exists, it overrides both
            // defaults.
            configuration.SubReportConfigurations.Add(new SubReportConfiguration { Id = id });
            Assert.False(configuration.IsActivated(id));
            Assert.False(configuration.GetOption(id, true));
            // Search also finds nested definitions: Watch lists is the second child of
            // Programming.
            Assert.Same(Definitions.SubReports[2].Children[1], Definitions.Search(id));
        }

        [Fact]
        public void FileOpenElsewhereIsNotWritable()
        {
            // Creates an empty file with no handle left open.
            var path = Path.GetTempFileName();
            try
            {
                Assert.True(FileHelper.IsWritable(path));
                // FileShare.None lets no other handle share the file. IsWritable must report false
                // while this handle is held.
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    Assert.False(FileHelper.IsWritable(path));
                }
            }
            finally
            {
                // Runs after the handle is disposed, so the delete is not blocked.
                File.Delete(path);
            }
        }
    }
}
