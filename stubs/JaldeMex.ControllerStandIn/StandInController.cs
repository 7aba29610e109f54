// Stand-in for the controller (the PLC), a device this machine lacks. It keeps what a controller
// keeps: its application, its run/stop state, its clock, its memory (with its forced bits), the image of the inputs and
// outputs of its CPU and of the modules its application configures (it runs no program: an input is 0 unless forced,
// an output keeps what it was forced to, else 0) and its firmware version; it
// refuses an application built for another CPU and any download while it runs, but takes an online change of the
// application it holds in Run too. Everything else
// is worked out by the connection code.
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.ControllerStandIn
{
    public class StandInController : IPlcDevice
    {
        private readonly bool[] _bits;
        private readonly ushort[] _words;
        private readonly bool?[] _forced;
        private Dictionary<string, int> _io = new Dictionary<string, int>();
        private readonly Dictionary<string, bool?> _forcedIo = new Dictionary<string, bool?>();
        private TimeSpan _clockOffset;

        public StandInController(string name, string reference, string macAddress, string firmwareVersion, int bitCount, int wordCount)
        {
            this.Name = name;
            this.Reference = reference;
            this.MacAddress = macAddress;
            this.FirmwareVersion = firmwareVersion;
            this._bits = new bool[bitCount];
            this._words = new ushort[wordCount];
            this._forced = new bool?[bitCount];
        }

        public string Name { get; private set; }

        public string Reference { get; private set; }

        public string MacAddress { get; private set; }

        public bool IsReachable
        {
            get { return true; }
        }

        public string FirmwareVersion { get; private set; }

        public bool IsRunning { get; private set; }

        public PlcApplication Application { get; private set; }

        public int MemoryBitCount
        {
            get { return this._bits.Length; }
        }

        public int MemoryWordCount
        {
            get { return this._words.Length; }
        }

        public bool Download(PlcApplication application)
        {
            if (this.IsRunning || (!string.IsNullOrEmpty(application.Reference) && application.Reference != this.Reference))
            {
                return false;
            }

            this.Application = application;
            this.ConfigureIo(application);
            return true;
        }

        public bool ChangeOnline(PlcApplication application)
        {
            var running = this.IsRunning;
            this.IsRunning = false;
            var accepted = this.Application != null && this.Download(application);
            this.IsRunning = running;
            return accepted;
        }

        public bool Run()
        {
            this.IsRunning = this.Application != null;
            return this.IsRunning;
        }

        public void Stop()
        {
            this.IsRunning = false;
        }

        public void Erase()
        {
            this.IsRunning = false;
            this.Application = null;
            Array.Clear(this._bits, 0, this._bits.Length);
            Array.Clear(this._words, 0, this._words.Length);
            Array.Clear(this._forced, 0, this._forced.Length);
            this._io.Clear();
            this._forcedIo.Clear();
        }

        public DateTime ReadClock()
        {
            return DateTime.Now + this._clockOffset;
        }

        public void WriteClock(DateTime value)
        {
            this._clockOffset = value - DateTime.Now;
        }

        public bool[] ReadBits(int first, int count)
        {
            var values = new bool[count];
            Array.Copy(this._bits, first, values, 0, count);
            return values;
        }

        public void WriteBits(int first, bool[] values)
        {
            for (var i = 0; i < values.Length; i++)
            {
                this._bits[first + i] = this._forced[first + i] ?? values[i];
            }
        }

        public void ForceBit(int index, bool? value)
        {
            this._forced[index] = value;
            this._bits[index] = value ?? this._bits[index];
        }

        public bool? ReadForcedBit(int index)
        {
            return this._forced[index];
        }

        public int? ReadIo(string address)
        {
            int value;
            return this._io.TryGetValue(address, out value) ? value : (int?)null;
        }

        public bool ForceIo(string address, bool? value)
        {
            if (!this._io.ContainsKey(address))
            {
                return false;
            }

            this._forcedIo[address] = value;
            this._io[address] = value.HasValue ? (value.Value ? 1 : 0) : address.StartsWith("%I", StringComparison.Ordinal) ? 0 : this._io[address];
            return true;
        }

        public bool? ReadForcedIo(string address)
        {
            bool? value;
            return this._forcedIo.TryGetValue(address, out value) ? value : null;
        }

        public ushort[] ReadWords(int first, int count)
        {
            var values = new ushort[count];
            Array.Copy(this._words, first, values, 0, count);
            return values;
        }

        public void WriteWords(int first, ushort[] values)
        {
            Array.Copy(values, 0, this._words, first, values.Length);
        }

        public bool UpdateFirmware(string version, byte[] image)
        {
            if (this.IsRunning || image == null || image.Length == 0)
            {
                return false;
            }

            this.FirmwareVersion = version;
            return true;
        }

        // The image of the inputs and outputs the application's configuration gives (the CPU, its cartridges and its
        // modules); a channel kept by the new configuration keeps its value and force.
        private void ConfigureIo(PlcApplication application)
        {
            var project = application.Project == null ? null : ProjectFile.Read<SoMachineBasicProject>(application.Project);
            var plc = project == null ? null : project.HardwareConfiguration.Plc;
            var devices = plc == null ? new DeviceObject[0] : new DeviceObject[] { plc.Cpu, plc.Cartridge1, plc.Cartridge2 }.Concat(plc.Extensions).Where(d => d != null);
            var addresses = devices.SelectMany(d => d.DigitalInputs.Cast<BasePlcObject>().Concat(d.DigitalOutputs).Concat(d.AnalogInputs).Concat(d.AnalogOutputs)).Select(o => o.Address);
            var io = new Dictionary<string, int>();
            foreach (var address in addresses.Where(a => !string.IsNullOrEmpty(a)))
            {
                int value;
                io[address] = this._io.TryGetValue(address, out value) ? value : 0;
            }

            foreach (var address in this._forcedIo.Keys.Where(a => !io.ContainsKey(a)).ToList())
            {
                this._forcedIo.Remove(address);
            }

            this._io = io;
        }
    }
}
