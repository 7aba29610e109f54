/*
 * Tests that a timer's Parameters collection, indexed by parameter id, mirrors its TimeBase and
 * Preset values, and that the preset grid row writes to those values only when SetClean succeeds.
 * It also checks the parameter ids and element type of a high speed counter.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Mapping
{
    public class FunctionBlockParameterTests
    {
        [Fact]
        public void BlockParametersShowTheValuesTheGridApplies()
        {
            var timer = new TimerTM { Address = "%TM1", Preset = 10 };
            var changed = 0;
            timer.Parameters["Preset"].PropertyChanged += (s, e) => changed++;

            Assert.Equal(new[] { "TimeBase", "Preset" }, timer.Parameters.Select(p => p.Id));
            // Each timer parameter can be written offline.
            Assert.All(timer.Parameters.Cast<IFunctionBlockParameterElement>(), p => Assert.Equal(AccessRight.Write, p.OfflineAccessRight));
            Assert.True(timer.Parameters["TimeBase"].IsEnumeration);
            Assert.Equal("Timer", timer.FbTypeId);

            // 40000 is above the Int16 maximum, so SetClean fails and the parameter still reads
            // 10.
            var row = new PresetFunctionBlockViewModel(timer) { Preset = 40000 };
            Assert.False(row.SetClean());
            Assert.Equal(10, timer.Parameters["Preset"].Value);
            row.Preset = 250;
            ((TimerTM)row.BaseObject).TimeBase = TimerTimeBaseEnum.TB100ms;
            Assert.True(row.SetClean());
            Assert.Equal(250, timer.Parameters["Preset"].Value);
            Assert.Equal(TimerTimeBaseEnum.TB100ms, timer.Parameters["TimeBase"].Value);
            Assert.Equal(1, changed);

            var counter = new HighSpeedCounter { Address = "%HSC0" };
            Assert.Equal(ProgramElementTypes.HighSpeedCounter, counter.ProgramElementType);
            // The high speed counter lists Type, then Preset, then TimeBase.
            Assert.Equal(new[] { "Type", "Preset", "TimeBase" }, counter.Parameters.Select(p => p.Id));
        }
    }
}
