using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// A controller as the connection code reaches it: it keeps its application, its run/stop
    /// state, its clock, its memory, the image of its inputs and outputs and its firmware; the connection code works out the rest.
    /// </summary>
    public interface IPlcDevice
    {
        /// <summary>Gets the name the controller answers with.</summary>
        string Name { get; }

        /// <summary>Gets the catalog reference of the controller's CPU.</summary>
        string Reference { get; }

        /// <summary>Gets the MAC address of its network port, empty when none.</summary>
        string MacAddress { get; }

        /// <summary>Gets a value indicating whether the controller still answers.</summary>
        bool IsReachable { get; }

        /// <summary>Gets the firmware version, as the controller reports it.</summary>
        string FirmwareVersion { get; }

        /// <summary>Gets a value indicating whether the application runs.</summary>
        bool IsRunning { get; }

        /// <summary>Gets the application in the controller, null when none.</summary>
        PlcApplication Application { get; }

        /// <summary>Gets the number of memory bits.</summary>
        int MemoryBitCount { get; }

        /// <summary>Gets the number of memory words.</summary>
        int MemoryWordCount { get; }

        /// <summary>Stores an application; false when the controller refuses it.</summary>
        bool Download(PlcApplication application);

        /// <summary>Sends an online change: the application held takes the program sent, while it runs too; false when the controller refuses it.</summary>
        bool ChangeOnline(PlcApplication application);

        /// <summary>Starts the application; false when the controller refuses.</summary>
        bool Run();

        /// <summary>Stops the application.</summary>
        void Stop();

        /// <summary>Removes the application and clears the memory.</summary>
        void Erase();

        /// <summary>Reads the clock.</summary>
        DateTime ReadClock();

        /// <summary>Sets the clock.</summary>
        void WriteClock(DateTime value);

        /// <summary>Reads memory bits.</summary>
        bool[] ReadBits(int first, int count);

        /// <summary>Writes memory bits.</summary>
        void WriteBits(int first, bool[] values);

        /// <summary>Reads memory words.</summary>
        ushort[] ReadWords(int first, int count);

        /// <summary>Writes memory words.</summary>
        void WriteWords(int first, ushort[] values);

        /// <summary>Forces a memory bit to a value, or unforces it (null): a forced bit keeps its value whatever is written.</summary>
        void ForceBit(int index, bool? value);

        /// <summary>Reads the value a memory bit is forced to, null when it is not forced.</summary>
        bool? ReadForcedBit(int index);

        /// <summary>Reads an input or output of the CPU or of a module of the application (%I0.2, %Q1.0, %IW0.1, %QW2.0), null when the configuration has no such channel.</summary>
        int? ReadIo(string address);

        /// <summary>Forces a digital input or output to a value, or unforces it (null); false when the configuration has no such channel.</summary>
        bool ForceIo(string address, bool? value);

        /// <summary>Reads the value a digital input or output is forced to, null when it is not forced.</summary>
        bool? ReadForcedIo(string address);

        /// <summary>Writes a firmware image; false when the controller refuses it.</summary>
        bool UpdateFirmware(string version, byte[] image);
    }
}
