/*
 * Checks value formatting and watch lists against FakePlc. ValueFormat turns a 16-bit value into
 * text in a chosen format and parses the text back, returning null for text it cannot take.
 * WatchListHelper reads the expressions registered with it on each Refresh, writes values to the
 * controller and updates the rows. It reads stored watch list expressions only while in sync with
 * the controller.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Tests.Commissioning;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    public class WatchListTests
    {
        /// <summary>
        /// Each case is checked both ways, and 0xFFFF shown as -1 means decimal text is signed
        /// 16-bit.
        /// </summary>
        [Theory]
        [InlineData(0xFFFF, ValueFormat.Decimal, "-1")]
        [InlineData(0x4142, ValueFormat.Hexadecimal, "16#4142")]
        [InlineData(5, ValueFormat.Binary, "2#0000000000000101")]
        [InlineData(0x4142, ValueFormat.Ascii, "'AB'")]
        public void ValuesReadBackInTheirFormat(int value, string format, string text)
        {
            Assert.Equal(text, ValueFormat.Format(value, format));
            Assert.Equal(value, ValueFormat.Parse(text, format));
        }

        [Fact]
        public void OutOfRangeOrForeignValuesAreNotWritten()
        {
            // 40000 is beyond the signed 16-bit range, G is not a hex digit, and Boolean does not
            // accept 2.
            Assert.Null(ValueFormat.Parse("40000", ValueFormat.Decimal));
            Assert.Null(ValueFormat.Parse("16#1G", ValueFormat.Hexadecimal));
            Assert.Null(ValueFormat.Parse("2", ValueFormat.Boolean));
        }

        [Fact]
        public void ListedObjectsShowTheControllersValuesAndForceThem()
        {
            ProgramSamples.ProjectWithRungs("LD %M1");
            var plc = new FakePlc();
            plc.Words[3] = 7;
            var list = new WatchListViewModel(new WatchListEntity());
            // Expressions compare ignoring case, so the second add is a duplicate; motor is
            // neither an address nor a defined symbol, so it is refused.
            Assert.True(list.AddObject("%mw3"));
            Assert.False(list.AddObject("%MW3"));
            Assert.False(list.AddObject("motor"));
            var item = list.WatchedObjects[0];
            // Registering the expression makes Refresh read it, without the in-sync flag being
            // set.
            WatchListHelper.Instance.DynamicallyAddAnimationTableObjects(new[] { item.Expression });

            WatchListHelper.Instance.Refresh(plc);
            Assert.Equal("7", item.Value);
            // Write sends 0x10 to word 3, and the row then shows it in decimal as 16.
            Assert.True(WatchListHelper.Instance.Write(plc, item.Expression, 0x10));

            Assert.Equal(0x10, plc.Words[3]);
            Assert.Equal("16", item.Value);
            // Unregistered so the shared helper does not keep reading it in later tests.
            WatchListHelper.Instance.DynamicallyRemoveAnimationTableObjects(new[] { item.Expression });
        }

        [Fact]
        public void ARemovalLeavesNoSelectionSoTheNextTakesTheCurrentObject()
        {
            ProgramSamples.ProjectWithRungs("LD %M1");
            var controller = new WatchListController { SelectedWatchList = new WatchListViewModel(new WatchListEntity()) };
            controller.SelectedWatchList.AddObject("%MW1");
            controller.SelectedWatchList.AddObject("%MW2");
            controller.SelectedWatchedObjects.Add(controller.SelectedWatchList.WatchedObjects[0]);

            // Removal sets the selection to null instead of leaving the removed row selected.
            controller.RemoveObjectsFromWatchList(controller.SelectedWatchedObjects);

            Assert.Null(controller.SelectedWatchedObjects);
            Assert.Equal("%MW2", controller.SelectedWatchList.WatchedObjects.Single().Expression);
        }

        [Fact]
        public void ObjectsKeptOutOfSyncAreReadOnceInSync()
        {
            ProgramSamples.ProjectWithRungs("LD %M1");
            var plc = new FakePlc();
            plc.Words[5] = 9;
            var context = SoMachineBasicContext.Instance.ApplicationContext;
            var item = new WatchListItemViewModel("%MW5");
            // Stored watch list expressions are read only while in sync, unlike the registered
            // animation table objects above.
            WatchListHelper.Instance.StoreWatchlistExpressions(new[] { item.Expression });

            WatchListHelper.Instance.Refresh(plc);
            // Not yet in sync, so nothing is read and the value stays empty.
            Assert.Equal(string.Empty, item.Value);

            context.IsSyncWithPlc = true;
            WatchListHelper.Instance.Refresh(plc);
            Assert.Equal("9", item.Value);

            context.IsSyncWithPlc = false;
            plc.Words[5] = 4;
            WatchListHelper.Instance.Refresh(plc);
            // Out of sync again, the row keeps the last value 9 rather than reading 4.
            Assert.Equal("9", item.Value);
            Assert.Equal(new[] { "%MW5" }, WatchListHelper.Instance.GetMonitoredExpressionsInWatchList());
            // Clears the stored expressions so the shared helper does not carry them into other
            // tests.
            WatchListHelper.Instance.StoreWatchlistExpressions(new string[0]);
        }
    }
}
