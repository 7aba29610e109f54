/*
 * Checks ProgramValidator and StringSorter. Validation reports an empty rung as a warning and each
 * bad line as an error carrying its 1-based line. An unknown symbol or an I/O address without a
 * channel is an error. Symbols defined on configured objects are accepted, as are those in the
 * symbol table.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    public class ProgramCheckTests
    {
        [Fact]
        public void CheckReportsEmptyRungsAsWarningsAndBadLinesAsErrorsWithTheirLine()
        {
            var project = ProgramSamples.ProjectWithRungs("LD %M0\nST %Q0.1", "", "LD %M1\nFOO %M2\nST Motor\nST %I0.1");
            project.SoftwareConfiguration.Symbols.Add(new SymbolEntity { Address = "%Q0.2", Symbol = "Motor" });

            var messages = ProgramValidator.Validate(project.SoftwareConfiguration);

            Assert.Equal(MessageLevel.Warning, messages.Single(m => m.Location.Rung.RungIndex == 1).Level);
            var errors = messages.Where(m => m.Location.Rung.RungIndex == 2).ToList();
            Assert.Equal(new[] { 2, 4 }, errors.Select(m => m.Line));
            Assert.All(errors, m => Assert.Equal(MessageLevel.Error, m.Level));
        }

        [Fact]
        public void UnknownSymbolAndIoAddressWithoutChannelAreErrors()
        {
            var project = ProgramSamples.ProjectWithRungs("LD Start\nST %Q0");

            // Both lines fail: Start is not defined and %Q0 has no channel.
            Assert.Equal(2, ProgramValidator.Validate(project.SoftwareConfiguration).Count);
        }

        [Fact]
        public void SymbolsOfTheObjectConfigurationAreKnown()
        {
            var project = ProgramSamples.ProjectWithRungs("LD Start\nST %Q0.1");
            project.SoftwareConfiguration.MemoryBits.Add(new Entities.BaseObjects.BaseObject { Symbol = "Start" });

            Assert.Empty(ProgramValidator.Validate(project.SoftwareConfiguration));
        }

        [Fact]
        public void StringSorterOrdersNumbersByValueIgnoringCase()
        {
            // Numbers inside the names compare by value, so 2 comes before 10, and the empty
            // string sorts first.
            var names = new[] { "rung 10", "Rung 2", "", "POU 1" }.OrderBy(n => n, new StringSorter()).ToArray();

            Assert.Equal(new[] { "", "POU 1", "Rung 2", "rung 10" }, names);
        }
    }
}
