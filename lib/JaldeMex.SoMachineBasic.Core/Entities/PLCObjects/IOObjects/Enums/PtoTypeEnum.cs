namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The kind of a pulse generator output. The files read the same kind under several names
    /// (the pulse output as Pls, PtoPls, Pulse, Plsgen and Plsgen_pwm, the pulse width modulation as
    /// Pwm and PtoPwm, the pulse train as Pto and PtoPto, the frequency generator as FreqGen, Freqgen,
    /// Frequency and PtoFrequencyGenerator); those names share one value.
    /// </summary>
    public enum PtoTypeEnum
    {
        None = 0,
        Pls = 1,
        PtoPls = Pls,
        Pulse = Pls,
        Plsgen = Pls,
        Plsgen_pwm = Pls,
        Pwm = 2,
        PtoPwm = Pwm,
        Pto = 3,
        PtoPto = Pto,
        FreqGen = 4,
        Freqgen = FreqGen,
        Frequency = FreqGen,
        PtoFrequencyGenerator = FreqGen,
        MasterPulseGenerator = 5,
        PtoMb = 6,
        BasicPto = 7,
        TruePtp = 8,
        TruePtoCy = 9,
        TruePtoCw = 10
    }
}
