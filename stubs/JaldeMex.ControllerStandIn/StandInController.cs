// Stand-in for the controller (the PLC), a device this machine lacks. It keeps what a controller
// keeps: its application, its run/stop state, its clock, its memory (with its forced bits) and its firmware version; it
// refuses an application built for another CPU and any download while it runs, but takes an online change of the
// application it holds in Run too. Everything else
// is worked out by the connection code.
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Services;

namespace JaldeMex.ControllerStandIn
{
    public class StandInController : IPlcDevice
    {
        private readonly bool[] _bits;
        private readonly ushort[] _words;
        private readonly bool?[] _forced;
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
    }
}
