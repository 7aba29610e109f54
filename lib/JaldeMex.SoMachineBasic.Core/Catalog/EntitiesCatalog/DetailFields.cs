namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// The detail values a catalog device holds, by the names of the data file.
    /// </summary>
    public enum DetailFields
    {
        /// <summary>Number of serial lines.</summary>
        serialline,
        /// <summary>Number of cartridge slots of a CPU.</summary>
        maxcartridge,
        /// <summary>Number of expansion modules a CPU takes.</summary>
        maxexpansion,
        /// <summary>Module families a CPU takes on its bus, separated by commas.</summary>
        expansionfamilies,
        /// <summary>Number of Ethernet ports.</summary>
        ethernet,
        /// <summary>Digital inputs.</summary>
        digitalinputs,
        /// <summary>Digital outputs.</summary>
        digitaloutputs,
        /// <summary>Analog inputs.</summary>
        analoginputs,
        /// <summary>Analog outputs.</summary>
        analogoutputs,
        /// <summary>Current in mA the device draws on the 5 V bus.</summary>
        consumption5v,
        /// <summary>Current in mA the device draws on the 24 V bus.</summary>
        consumption24v,
        /// <summary>Current in mA the device supplies on the 5 V bus (CPU or expander).</summary>
        supply5v,
        /// <summary>Current in mA the device supplies on the 24 V bus (CPU or expander).</summary>
        supply24v,
        /// <summary>Number of high-speed counters.</summary>
        highspeedcounters,
        /// <summary>Number of pulse train outputs.</summary>
        maxpulsetrainoutput,
        /// <summary>Number of frequency generators.</summary>
        maxfreqgenoutput,
        /// <summary>Index of the lowest pulse train output (velocity) from which a high-speed counter no longer takes it as its source.</summary>
        HSCCommandPTOMinimumForSourceVelocity,
        /// <summary>Index of the lowest pulse train output (position, motion blocks) from which a high-speed counter no longer takes it as its source.</summary>
        HSCCommandPTOMinimumForSourcePosition,
        /// <summary>Whether a CPU has an internal real-time clock (1) or not (0).</summary>
        rtc,
        /// <summary>Number of retained memory bits.</summary>
        NbRetainBits,
        /// <summary>Number of retained memory words.</summary>
        NbRetainBytes,
        M,
        Mw
    }
}
