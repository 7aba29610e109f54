using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The configuration of a serial line of the CPU or of a cartridge: its physical settings and,
    /// when opened for a protocol, that protocol's settings.
    /// </summary>
    public class SerialLineController : EntityEditController
    {
        private static readonly int[] Baudrates = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

        /// <summary>
        /// The device reference the form offers for no device on the line (its view shows it as no device connected).
        /// </summary>
        public const string NoDevice = "No Modem";

        /// <summary>
        /// The reference of the graphic display, which the first serial line of the CPU takes; the display tab opens
        /// while the line names it.
        /// </summary>
        public const string GraphicDisplay = "Graphic display";

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineController"/> class for the physical settings.
        /// </summary>
        /// <param name="source">The device of the line.</param>
        /// <param name="serialLine">The line's settings.</param>
        /// <param name="portNumber">The port.</param>
        public SerialLineController(DeviceObject source, EntityBase serialLine, int portNumber)
            : base(serialLine)
        {
            this.Device = source;
            this.PortNumber = portNumber;
            this.IoScannerChannelsAssistant = new IoScannerChannelsAssistantViewModel((SerialLineEntity)serialLine);
            this.SerialLineReferences = new ObservableCollection<string> { NoDevice };
            if (portNumber == 1)
            {
                this.SerialLineReferences.Add(GraphicDisplay);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineController"/> class for a protocol.
        /// </summary>
        /// <param name="plc">The controller.</param>
        /// <param name="source">The device of the line.</param>
        /// <param name="serialLine">The line's settings.</param>
        /// <param name="portNumber">The port.</param>
        /// <param name="protocol">The protocol configured.</param>
        public SerialLineController(IPhysicalResource plc, DeviceObject source, SerialLineEntity serialLine, int portNumber, Protocol protocol)
            : this(source, serialLine, portNumber)
        {
            this.Plc = plc;
            this.SerialLine.Protocol = protocol;
        }

        /// <summary>Gets the controller, null for the physical settings.</summary>
        public IPhysicalResource Plc { get; }

        /// <summary>Gets the device of the line.</summary>
        public DeviceObject Device { get; }

        /// <summary>Gets the port.</summary>
        public int PortNumber { get; }

        /// <summary>Gets the references of the devices the line can be given.</summary>
        public ObservableCollection<string> SerialLineReferences { get; }

        /// <summary>Gets the assistant of the I/O scanner's channels.</summary>
        public IoScannerChannelsAssistantViewModel IoScannerChannelsAssistant { get; }

        /// <inheritdoc />
        public override bool CancelCommandCanExecute()
        {
            return base.CancelCommandCanExecute() || this.IoScannerChannelsAssistant.IsChanged;
        }

        /// <inheritdoc />
        public override void ApplyCommandExecute()
        {
            var line = this.Edited as SerialLineConfiguration;
            if (line != null && line.ModemReference == NoDevice)
            {
                line.ModemReference = null;
            }

            base.ApplyCommandExecute();
            this.IoScannerChannelsAssistant.Apply();
        }

        /// <inheritdoc />
        public override void CancelCommandExecute()
        {
            base.CancelCommandExecute();
            this.IoScannerChannelsAssistant.CancelChannelsAssistantCommand.Execute(null);
        }

        /// <summary>Gets the settings the form edits.</summary>
        public SerialLineEntity SerialLine
        {
            get { return (SerialLineEntity)this.Edited; }
        }

        /// <summary>
        /// A standard speed; a Modbus slave address from 1 to 247; 7 or 8 data bits, 1 or 2 stop bits.
        /// </summary>
        protected override bool IsValid()
        {
            var line = this.SerialLine;
            return Baudrates.Contains(line.Baudrate) && line.SlaveAddress >= 1 && line.SlaveAddress <= 247
                   && (line.DataBits == 7 || line.DataBits == 8) && (line.StopBits == 1 || line.StopBits == 2)
                   && line.ResponseTimeout >= 0 && line.ResponseTimeout <= 255 && this.IoScannerChannelsAssistant.IsValid;
        }
    }
}
