using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels
{
    /// <summary>
    /// A row editing an analog channel: a copy of its values until they are applied.
    /// </summary>
    public class AnalogIOViewModel : NtcAnalogIoViewModel, IDataObjectViewModel<AnalogIo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalogIOViewModel"/> class.
        /// </summary>
        /// <param name="baseObject">The object of the project.</param>
        public AnalogIOViewModel(AnalogIo baseObject)
            : base(baseObject)
        {
        }

        /// <summary>
        /// Gets the channel of the project the row edits.
        /// </summary>
        public AnalogIo Source
        {
            get { return this.BaseObject; }
        }
    }
}
