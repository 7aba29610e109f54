namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The function of a pulse generator.
    /// </summary>
    public enum PtoTypeEnum
    {
        NotConfigured,
        PtoPls,
        PtoPwm,
        PtoPto,
        PtoFrequencyGenerator,
        MasterPulseGenerator,
        PtoMotionBlocks,

        // The files name the functions without the prefix too.
        Pls = PtoPls,
        Pwm = PtoPwm,
        Pto = PtoPto,
        BasicPto = PtoPto,
        PtoMb = PtoMotionBlocks,
        FrequencyGenerator = PtoFrequencyGenerator,
        FreqGen = PtoFrequencyGenerator,
        Frequency = PtoFrequencyGenerator,
        Pulse = PtoPls,

        // The pulse train output mask names the generator of a signal frequency and the two of a
        // time base and preset so.
        TruePtp = PtoFrequencyGenerator,
        TruePtoCy = PtoPwm,
        TruePtoCw = PtoPls,

        // The report names the pulse and the frequency generators so.
        Plsgen_pwm = PtoPls,
        Freqgen = PtoFrequencyGenerator
    }
}
