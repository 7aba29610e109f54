/*
 * Checks writing and forcing program objects against FakePlc through the shared polling service.
 * The constructor installs a project and starts polling on a connected device that wraps the fake
 * controller. Dispose stops polling and clears the connected and in-sync flags, so later tests
 * start offline. Writes and forces succeed only after ConnectInSync sets both flags. Objects added
 * to the watch helper's lists are read at each refresh or poll, and objects the controller lacks
 * are marked invalid.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Tests.Commissioning;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Monitoring
{
    public class OnlineWriteForceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fake controller whose
        /// bits and words start fresh.
        /// </summary>
        private readonly FakePlc _plc = new FakePlc();

        public OnlineWriteForceTests()
        {
            ProgramSamples.ProjectWithRungs("LD %M5\nST %M2");
            // Polling is started against this fake controller, so reads and writes in the tests
            // reach its Bits and Words.
            ConnectionPollingService.Instance.Start(new ConnectedDeviceViewModel(ConnectionModes.Ethernet, "127.0.0.1", _plc));
        }

        public void Dispose()
        {
            ConnectionPollingService.Instance.Stop();
            // The flags live on the shared application context, so they must be reset here or the
            // next test would start connected.
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = false;
            SoMachineBasicContext.Instance.ApplicationContext.IsSyncWithPlc = false;
        }

        /// <summary>
        /// Wraps a ladder entity in a contact-or-coil view model, whose BaseObject is then the
        /// program object for that address.
        /// </summary>
        private static DeviceBasedLadderElementViewModel Element(ProgramElementTypes type, string operand)
        {
            return new LadderContactOrCoilViewModel(new LadderEntity { ElementType = type, Address = operand }, null);
        }

        /// <summary>
        /// Sets both flags together; the tests show writes and forces refused while either flag is
        /// false.
        /// </summary>
        private static void ConnectInSync(bool value)
        {
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = value;
            SoMachineBasicContext.Instance.ApplicationContext.IsSyncWithPlc = value;
        }

        [Fact]
        public void WriteToolbarWritesABitAndABitOfAWordOnlyWhileConnectedAndInSync()
        {
            var coil = Element(ProgramElementTypes.Coil, "%M2");
            var wordBit = Element(ProgramElementTypes.Coil, "%MW3:X4");
            // Word 3 starts at 1, so setting bit 4 gives 1 + 16 = 17.
            _plc.Words[3] = 1;

            // Refused because ConnectInSync has not yet run and both flags are still false.
            Assert.False(((IWritableBoolean)coil.BaseObject).WriteMonitorableValue(true));
            ConnectInSync(true);
            Assert.True(((IWritableBoolean)coil.BaseObject).WriteMonitorableValue(true));
            Assert.True(WatchListHelper.IsValueWritableInProgram(wordBit.Descriptor));
            // The writer takes the whole word: Int16ReplaceBit sets bit 4 of 1, which gives 17.
            Assert.True(((IWritableBitExtraction<short>)wordBit.BaseObject).WriteMonitorableValue(ValueTobaseNumberHelper.Int16ReplaceBit(1, 4, true)));

            Assert.True(_plc.Bits[2]);
            Assert.Equal(17, _plc.Words[3]);
            Assert.Equal("17", wordBit.BaseObject.GetRuntimeValue());
            // Bit 16 lies outside a 16-bit word, so it is not writable.
            Assert.False(WatchListHelper.IsValueWritableInProgram("%MW3:X16"));
        }

        [Fact]
        public void ForcedBitKeepsItsValueUntilUnforcedAndForceIsRefusedOffline()
        {
            var contact = Element(ProgramElementTypes.NormalContact, "%M5");
            var forcable = (IForcableObject)contact.BaseObject;
            // The contact's address must validate before forcing is tried.
            Assert.Equal(ValidationStates.Valid, contact.ValidationState);

            Assert.False(forcable.SetForce(ForceIoEnum.ForceOne));
            ConnectInSync(true);
            Assert.True(forcable.SetForce(ForceIoEnum.ForceOne));
            ((IWritableBoolean)forcable).WriteMonitorableValue(false);
            Assert.Equal(ForceIoEnum.ForceOne, forcable.Force);
            Assert.True(_plc.Bits[5]);

            Assert.True(forcable.SetForce(ForceIoEnum.NotForced));
            ((IWritableBoolean)forcable).WriteMonitorableValue(false);
            Assert.Equal(ForceIoEnum.NotForced, forcable.Force);
            Assert.False(_plc.Bits[5]);
        }

        [Fact]
        public void ObjectTheControllerDoesNotHoldIsReportedInvalidAtThePoll()
        {
            var output = Element(ProgramElementTypes.Coil, "%Q0.1").BaseObject;
            bool? valid = null;
            output.ValueStatusChanged += (s, e) => valid = e.IsValid;
            // %Q0.1 goes on the always-polled list, and the controller does not hold this output,
            // so the poll marks it invalid.
            WatchListHelper.Instance.DynamicallyAddAnytimeObjects(new[] { "%Q0.1" });

            ConnectionPollingService.Instance.Poll();
            // Removed right after the poll so it does not stay on the shared helper's list for
            // other tests; the invalid mark stays, as asserted next.
            WatchListHelper.Instance.DynamicallyRemoveAnytimeObjects(new[] { "%Q0.1" });

            Assert.False(valid);
            Assert.Contains(output.Address, WatchListHelper.Instance.InvalidAddress);
            // Forcing an address already marked invalid is refused.
            Assert.False(WatchListHelper.Instance.Force(_plc, "%Q0.1", ForceIoEnum.ForceOne));
        }

        [Fact]
        public void InputForcedFromTheContactReachesTheControllerAndItsWatchListRow()
        {
            var forcable = (IForcableObject)Element(ProgramElementTypes.NormalContact, "%I0.0").BaseObject;
            var row = new WatchListItemViewModel("%I0.0");
            // Registering the row's expression makes Refresh read it from the controller.
            WatchListHelper.Instance.DynamicallyAddAnimationTableObjects(new[] { row.Expression });
            ConnectInSync(true);

            Assert.True(forcable.CanForce && row.CanAddToScanList);
            Assert.True(forcable.SetForce(ForceIoEnum.ForceOne));
            WatchListHelper.Instance.Refresh(_plc);
            // The refresh reads the forced value into the row, and the contact reports the force.
            Assert.Equal(("1", ForceIoEnum.ForceOne), (row.Value, forcable.Force));

            Assert.True(forcable.SetForce(ForceIoEnum.NotForced));
            WatchListHelper.Instance.DynamicallyRemoveAnimationTableObjects(new[] { row.Expression });
            // After unforcing, the controller no longer holds a forced value for the input.
            Assert.Null(_plc.ReadForcedIo("%I0.0"));
        }
    }
}
