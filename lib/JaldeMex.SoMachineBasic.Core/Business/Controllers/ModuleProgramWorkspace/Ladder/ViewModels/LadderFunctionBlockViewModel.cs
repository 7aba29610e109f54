using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A function block of a rung; its operand is the instance (%TM0, %C1...).
    /// </summary>
    public class LadderFunctionBlockViewModel : DeviceBasedLadderElementViewModel
    {
        public LadderFunctionBlockViewModel(LadderEntity entity, RungController parentRung)
            : base(entity, parentRung)
        {
            entity.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Address")
                {
                    this.RaisePropertyChanged("PlcObject");
                }
            };
        }

        /// <summary>
        /// Gets the inputs of the block, drawn on its left side (a timer's IN).
        /// </summary>
        public IList<string> Inputs
        {
            get { return FunctionBlockPins.GetInputs(this.ElementType); }
        }

        /// <summary>
        /// Gets the outputs of the block, drawn on its right side (a timer's Q).
        /// </summary>
        public IList<string> Outputs
        {
            get { return FunctionBlockPins.GetOutputs(this.ElementType); }
        }

        /// <summary>
        /// Gets the project's object of the instance (the timer %TM0), whose parameters the block shows (the application holds the objects its rungs use;
        /// a rung drawn out of its POU, as the report's, only looks the object up); null for none.
        /// </summary>
        public BasePlcObject PlcObject
        {
            get { return SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(this.Descriptor, this.ParentRung == null || this.ParentRung.PouController != null); }
        }

        /// <summary>
        /// Gets the project's object of the instance under the name the block's control reads (a double click
        /// shows its grid while there is one); the monitoring reads no object of a block.
        /// </summary>
        public new BasePlcObject BaseObject
        {
            get { return this.PlcObject; }
        }
    }
}
