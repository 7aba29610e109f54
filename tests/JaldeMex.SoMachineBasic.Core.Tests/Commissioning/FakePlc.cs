/*
 * Stands in for a controller and for the way it is found, for commissioning tests. FakePlc is both
 * the device and the provider that finds it, so any controller found or opened is this same
 * object. Its program, run state, clock, 16 bits, 16 words and two I/O points live in public
 * fields that tests set and read directly. FakeCommissioningView stands in for the screen: it
 * records each message it is given and answers every question yes. Levels() builds the
 * version-to-level table that VersioningTests hand to the code under test.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Commissioning
{
    /// <summary>A controller in memory, found at one address, that refuses downloads when told to and while it runs (but for an online change).</summary>
    internal class FakePlc : IPlcDevice, IPlcDeviceProvider
    {
        /// <summary>
        /// Blocks both Download and ChangeOnline, whereas a running controller blocks only
        /// Download.
        /// </summary>
        public bool RefuseDownloads;
        public DateTime Clock;
        public bool[] Bits = new bool[16];
        public ushort[] Words = new ushort[16];
        /// <summary>
        /// A non-null entry pins the bit: ForceBit writes it into Bits, and WriteBits keeps it over
        /// any value written.
        /// </summary>
        public bool?[] Forced = new bool?[16];
        /// <summary>
        /// Only these two addresses exist; ReadIo gives null and ForceIo refuses any other address.
        /// </summary>
        public Dictionary<string, int> Io = new Dictionary<string, int> { { "%I0.0", 0 }, { "%Q0.0", 0 } };
        public Dictionary<string, bool?> ForcedIo = new Dictionary<string, bool?>();

        public string Name => "Fake";
        public string Reference => "CPU1";
        public string MacAddress => "00";
        public bool IsReachable { get; set; } = true;
        public string FirmwareVersion { get; set; } = "1.4.0.0";
        public bool IsRunning { get; set; }
        public PlcApplication Application { get; set; }
        public int MemoryBitCount => Bits.Length;
        public int MemoryWordCount => Words.Length;

        public bool Download(PlcApplication application)
        {
            // A normal download needs a stopped controller, unlike ChangeOnline below.
            if (RefuseDownloads || IsRunning) return false;
            Application = application;
            return true;
        }

        public bool ChangeOnline(PlcApplication application)
        {
            // An online change can only replace a program that is already loaded, and it is
            // allowed while running.
            if (RefuseDownloads || Application == null) return false;
            Application = application;
            return true;
        }

        /// <summary>
        /// Starts only if a program is loaded, and returns whether the controller now runs.
        /// </summary>
        public bool Run() => IsRunning = Application != null;
        public void Stop() => IsRunning = false;
        public void Erase() => Application = null;
        public DateTime ReadClock() => Clock;
        public void WriteClock(DateTime value) => Clock = value;
        /// <summary>
        /// The range slice makes a new array, so callers cannot change Bits through the result; a
        /// range past index 16 throws.
        /// </summary>
        public bool[] ReadBits(int first, int count) => Bits[first..(first + count)];
        public void WriteBits(int first, bool[] values)
        {
            // Example: with Forced[2] = true, writing false to bit 2 leaves it true.
            for (var i = 0; i < values.Length; i++) Bits[first + i] = Forced[first + i] ?? values[i];
        }

        public void ForceBit(int index, bool? value)
        {
            Forced[index] = value;
            // Passing null lifts the pin but leaves the bit at its last forced value.
            if (value.HasValue) Bits[index] = value.Value;
        }

        public bool? ReadForcedBit(int index) => Forced[index];
        public int? ReadIo(string address) => Io.TryGetValue(address, out var value) ? value : null;
        public bool? ReadForcedIo(string address) => ForcedIo.GetValueOrDefault(address);

        public bool ForceIo(string address, bool? value)
        {
            if (!Io.ContainsKey(address)) return false;
            ForcedIo[address] = value;
            // Forcing maps true to 1 and false to 0; null only records the point as unforced and
            // keeps its value.
            if (value.HasValue) Io[address] = value.Value ? 1 : 0;
            return true;
        }

        public ushort[] ReadWords(int first, int count) => Words[first..(first + count)];
        /// <summary>
        /// CopyTo throws if the values do not fit before index 16.
        /// </summary>
        public void WriteWords(int first, ushort[] values) => values.CopyTo(Words, first);

        public bool UpdateFirmware(string version, byte[] image)
        {
            // The image is ignored; any version is accepted and reported from then on.
            FirmwareVersion = version;
            return true;
        }

        /// <summary>
        /// The mode is ignored, and the same single entry, at the loopback address, is returned
        /// each time.
        /// </summary>
        public IDictionary<string, IPlcDevice> Discover(ConnectionModes mode) => new Dictionary<string, IPlcDevice> { { "127.0.0.1", this } };
        public IPlcDevice Open(ConnectionModes mode, string address) => address == "127.0.0.1" ? this : null;

        public static ManagementLevelService Levels() => new ManagementLevelService(new Dictionary<Version, ManagementLevel>
        {
            { new Version(1, 0), ManagementLevel.L1 },
            { new Version(1, 4), ManagementLevel.Level4 },
            { new Version(1, 6), ManagementLevel.Level06_Or_More }
        });
    }

    /// <summary>A commissioning view that keeps what it was told and answers Yes.</summary>
    internal class FakeCommissioningView : IModuleCommissioningView
    {
        /// <summary>
        /// Collects, in order, every message passed to Display and every report message.
        /// </summary>
        public readonly List<string> Shown = new List<string>();

        public void Display(string message, string title, InformationLevel level) => Shown.Add(message);
        /// <summary>
        /// Always answers Yes, whatever responses are offered, so confirmations never halt a test.
        /// </summary>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses) => QuestionResponses.Yes;
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            foreach (var message in messages) Shown.Add(message.Message);
        }

        public void SetFocus() { }
        public void HideStartPage() { }
        public void DisplayIpAddressConfiguration(ConnectionController currentConnection) { }
        public void DisplaySerialLineConfiguration(ModemDeviceViewModel modemDeviceViewModel) { }
        public void CloseSerialLineConfigurationWindow() { }
        public void DisplayCommissioning() { }
        public bool AskForUpload() => true;
        public void ShowDownloadSettingsWindow(ManagementLevel plcApplicationManagementLevel) { }
        public void CloseDownloadSettingsWindow() { }
    }
}
