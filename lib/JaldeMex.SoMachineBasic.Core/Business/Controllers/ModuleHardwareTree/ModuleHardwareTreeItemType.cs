namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree
{
    /// <summary>
    /// What a node of the hardware tree stands for.
    /// </summary>
    public enum ModuleHardwareTreeItemType
    {
        Tree,
        Plc,
        Cpu,
        Controller,
        CommunicationCommunicationInterface,
        InternalInputs,
        InternalOutputs,
        InternalHighSpeedCounters,
        InternalFastInput,
        InternalPulseGenerators,
        HighSpeedCounter,
        PulseTrainOutput,
        MachineDiscretOutput,
        InputSA,
        InputSAADvc,
        OutputSA,
        OutputSAADvc,
        InOutSAADvc,
        Ecb,
        MasterBus,
        MasterEthernet,
        MenuConfiguration,
        DeviceSelectionNameNode,
        ExpansionName,
        ModemName,
        SerialLine,
        SerialLineDevice,
        SerialLineNode,
        SerialLineAscii,
        SerialLineIoScanner,
        Modbus,
        ModbusTcp,
        ModbusTcp1,
        Ethernet,
        EthernetIp,
        TCPIPSettings,
        USBDriveSupport,
        ProtectionSettings,

        // The graphic configuration and the hardware configuration presenter name the nodes the module editor
        // opens under these names too: a module is compared by its device, a serial line by its port.
        Device = ExpansionName,
        Extension = ExpansionName,
        Cartridge1 = DeviceSelectionNameNode,
        Cartridge2 = MasterBus,
        DigitalInput = Cpu,
        DigitalOutput = MachineDiscretOutput,
        AnalogInput = InputSA,
        Messages = Ecb,
        SerialLine1 = SerialLineDevice,
        SerialLinePort = SerialLineDevice,
        ModemSerialLine = SerialLineDevice,
        ModbusSerialLine = SerialLineNode,
        AsciiSerialLine = SerialLineAscii,
        ModbusSerialIOScanner = SerialLineIoScanner,
        EthernetPort = Ethernet,
        ModbusTCPIP = ModbusTcp1,
        EthernetIP = EthernetIp
    }
}
