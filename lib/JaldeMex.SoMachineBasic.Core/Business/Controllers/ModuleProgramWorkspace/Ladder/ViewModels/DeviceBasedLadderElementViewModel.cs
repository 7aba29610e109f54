using System;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// Whether a ladder element's operand is one the element can take.
    /// </summary>
    [Flags]
    public enum ValidationStates
    {
        Invalid = 0,
        Valid = 1
    }

    /// <summary>
    /// An element of a rung that works on an object of the controller (a contact, a coil, a function
    /// block): the elements an object of the workspace's grids may be dropped on. Its object is the one
    /// the monitoring reads; a new operand tells "BaseObjectChanging" with the old object, then "BaseObject".
    /// </summary>
    public abstract class DeviceBasedLadderElementViewModel : LadderElementViewModel
    {
        private MonitoredObject _baseObject;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceBasedLadderElementViewModel"/> class.
        /// </summary>
        protected DeviceBasedLadderElementViewModel(LadderEntity entity, RungController parentRung)
            : base(entity, parentRung)
        {
            this._baseObject = WatchListHelper.Instance.GetObjectOfDescriptor(entity.Address);
            entity.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Address")
                {
                    this.RaisePropertyChanged("BaseObjectChanging");
                    this._baseObject = WatchListHelper.Instance.GetObjectOfDescriptor(this.Descriptor);
                    this.RaisePropertyChanged("BaseObject");
                }
            };
        }

        /// <summary>
        /// Gets the operand as written on the element (an address, a symbol, a bit of a word).
        /// </summary>
        public string Descriptor
        {
            get { return this.Entity.Address; }
        }

        /// <summary>
        /// Gets the object of the controller the operand names, null when it names none.
        /// </summary>
        public MonitoredObject BaseObject
        {
            get { return this._baseObject; }
        }

        /// <summary>
        /// Gets whether the element can take its operand.
        /// </summary>
        public ValidationStates ValidationState
        {
            get { return OperandValidator.CheckLadderOperand(this.ElementType, this.Descriptor) == null ? ValidationStates.Valid : ValidationStates.Invalid; }
        }
    }
}
