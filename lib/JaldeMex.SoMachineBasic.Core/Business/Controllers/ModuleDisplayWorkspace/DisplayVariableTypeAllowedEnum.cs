using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// The kinds of variables an item or a function of the display accepts; combined with |.
    /// </summary>
    [Flags]
    public enum DisplayVariableTypeAllowedEnum
    {
        /// <summary>Memory and I/O bits (%M, %I, %Q).</summary>
        Bits = 1,
        /// <summary>Memory words (%MW).</summary>
        Words = 2,
        /// <summary>Double words (%MD).</summary>
        DoubleWord = 4,
        /// <summary>Memory words only, not I/O words.</summary>
        MemoryWord = 8,
        /// <summary>Digital I/O (%I, %Q).</summary>
        Digital = 16,
        /// <summary>Analog I/O words (%IW, %QW).</summary>
        Analoge = 32,
        /// <summary>Unsigned double words.</summary>
        UDInt = 64,
        /// <summary>Times in BCD.</summary>
        TimeBCD = 128,
        /// <summary>Constant words (%KW).</summary>
        HMIConstant = 256,
        /// <summary>Memory bits (%M), the variables an alarm takes.</summary>
        Vars = 512,
        /// <summary>Variables the display only reads (inputs, constants).</summary>
        ReadOnly = 1024,
        /// <summary>The basic variables a control table line edits: bits and words.</summary>
        Basic = Bits | Words,
        ALL = Bits | Words | DoubleWord | MemoryWord | Digital | Analoge | UDInt | TimeBCD | HMIConstant | Vars | ReadOnly
    }
}
