using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto
{
    /// <summary>
    /// A PTO motion block (motion task, power, move absolute, home, set position, stop, halt, read actual position;
    /// its kind follows from its address): the axis it drives, one of the CPU's pulse train outputs (%PTO0).
    /// </summary>
    public class PtoFunctionBlock : FunctionBlock, IPtoFunctionBlock
    {
        private string _axis;

        /// <summary>Gets or sets the address of the pulse train output the block drives.</summary>
        public string Axis
        {
            get { return this._axis; }
            set { this.SetValue(ref this._axis, value, "Axis"); }
        }

        /// <summary>
        /// Gets the parameters shown on the block: the axis.
        /// </summary>
        protected override IEnumerable<string> ParameterNames
        {
            get { return new[] { "Axis" }; }
        }

        /// <summary>
        /// Gets the fault of the block's axis, or null: the axis is a pulse train output of the CPU
        /// (else PtoErrorIdInvalidAxis) configured for the motion blocks (else PtoErrorIdDisabledAxis).
        /// </summary>
        /// <param name="ptos">the pulse train outputs of the CPU</param>
        public string GetError(IEnumerable<PulseTrainOutput> ptos)
        {
            var pto = ptos.FirstOrDefault(p => string.Equals(p.Address, this.Axis, StringComparison.OrdinalIgnoreCase));
            if (pto == null)
            {
                return "PtoErrorIdInvalidAxis";
            }

            return pto.Type == PtoTypeEnum.PtoMb ? null : "PtoErrorIdDisabledAxis";
        }
    }
}
