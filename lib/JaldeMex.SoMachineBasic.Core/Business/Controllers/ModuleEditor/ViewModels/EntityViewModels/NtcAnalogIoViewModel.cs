using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels
{
    /// <summary>
    /// The NTC assistant of an analog channel: it edits the row's probe values (R, T, B); Cancel puts
    /// the channel's values back.
    /// </summary>
    public class NtcAnalogIoViewModel : AnalogIo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NtcAnalogIoViewModel"/> class.
        /// </summary>
        /// <param name="baseObject">The channel of the project.</param>
        public NtcAnalogIoViewModel(AnalogIo baseObject)
        {
            this.BaseObject = baseObject;
            this.CopyValuesFrom(baseObject);
            this.CancelAllCommand = new DelegateCommand(() => this.CopyValuesFrom(this.BaseObject), () => !this.BaseObject.HasSameValues(this));
        }

        /// <summary>
        /// Gets the channel of the project the row edits.
        /// </summary>
        public AnalogIo BaseObject { get; }

        /// <summary>
        /// Gets the command putting the channel's values back.
        /// </summary>
        public ICommand CancelAllCommand { get; }

        /// <summary>
        /// Tells the grid that the assistant may have changed every value of the row.
        /// </summary>
        public void CleanCurrentViewModel()
        {
            this.RaisePropertyChanged(null);
        }
    }
}
