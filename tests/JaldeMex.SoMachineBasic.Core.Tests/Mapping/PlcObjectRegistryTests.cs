/*
 * Tests the registry in the shared context that turns PLC addresses into objects. A lookup ignores
 * case, allocates objects up to an index the rungs use, or up to the asked-for index when the
 * second argument is true, and takes symbols from the program's Symbols list. The second test
 * shows that a SoftwareConfiguration keeps its objects' symbols in its one Symbols store.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Mapping
{
    public class PlcObjectRegistryTests
    {
        [Fact]
        public void LookupFindsObjectsAndSymbolsAndAllocatesThoseTheRungsUseOrOnRequest()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var program = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration;
            var pou = new IlLadderPou { Name = "Main" };
            pou.RungEntities.Add(new RungEntity { IlCode = "BLK %TM2\nLD %TM2.Q\nST %Q0.1" });
            program.MastPous.Add(pou);
            program.Symbols.Add(new SymbolEntity { Address = "%Q0.1", Symbol = "Lamp" });
            var registry = SoMachineBasicContext.Instance.PlcObjects;

            // %TM3 is not used by any rung, so without true nothing is allocated.
            Assert.Null(registry.GetPlcObject("%TM3", false));
            // Looking up %tm2 allocates %TM0 to %TM2 in the program as TimerTM objects.
            var timer = registry.GetPlcObject("%tm2", false);

            Assert.IsType<TimerTM>(timer);
            Assert.Equal(new[] { "%TM0", "%TM1", "%TM2" }, program.Timers.Select(t => t.Address));
            Assert.Equal(ProgramElementTypes.Timer, ((IFunctionBlock)timer).ProgramElementType);
            // Usages names the POU whose rung uses the timer.
            Assert.Equal(new[] { "Main" }, timer.Usages);
            Assert.Equal("Lamp", Assert.IsAssignableFrom<CustomSymbol>(registry.GetPlcObject("%Q0.1", false)).Symbol);
            Assert.NotNull(registry.GetPlcObject("%TM3", true));
            // An unknown prefix returns null even when allocation is asked for.
            Assert.Null(registry.GetPlcObject("%XYZ1", true));
            // A bit reference such as %MW3:X0 resolves to the same object as its word.
            Assert.Same(registry.GetPlcObject("%MW3", true), registry.GetPlcObject("%MW3:X0", true));
        }

        [Fact]
        public void ProjectObjectsKeepTheirSymbolsInTheOneStore()
        {
            var program = new SoftwareConfiguration();
            var bit = new BaseObject { Address = "%M3", Symbol = "Ready" };
            program.MemoryBits.Add(bit);
            var copy = new BaseObject();
            // The copy gets the bit's values, but the later change to its comment leaves the
            // original empty.
            copy.CopyValuesFrom(bit);
            copy.Comment = "edited";

            Assert.Equal("Ready", program.Symbols.Single(s => s.Address == "%M3").Symbol);
            Assert.Equal(string.Empty, bit.Comment);

            // Changing the store entry changes the object's symbol.
            program.Symbols.Single().Symbol = "Go";
            Assert.Equal("Go", bit.Symbol);

            // Clearing the symbol removes its entry from the store, while the copy keeps its own
            // symbol.
            bit.Symbol = string.Empty;
            Assert.Empty(program.Symbols);
            Assert.Equal("Ready", copy.Symbol);
        }
    }
}
