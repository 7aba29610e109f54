using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of the drums grid, whose steps the drum assistant edits: the number of steps (1 or more)
    /// and the output bits of each step, every one a bit that can be written (else the row's fault).
    /// </summary>
    public class DrumViewModel : DataConfigurationViewModelBase
    {
        /// <summary>
        /// Initializes a new row on a drum of the project.
        /// </summary>
        public DrumViewModel(Drum source)
            : base(source)
        {
            this.BaseObject.PropertyChanged += (s, e) =>
            {
                this.RaisePropertyChanged("StepCount");
                this.RaisePropertyChanged("StepRows");
                this.RaisePropertyChanged("Error");
            };
        }

        /// <summary>
        /// Gets or sets the number of steps; steps added set no output, a count below 1 is not taken.
        /// </summary>
        public int StepCount
        {
            get { return this.Drum.Steps.Length; }
            set
            {
                if (value > 0 && value != this.Drum.Steps.Length)
                {
                    this.Drum.Steps = Enumerable.Range(0, value).Select(i => i < this.Drum.Steps.Length ? this.Drum.Steps[i] : string.Empty).ToArray();
                }
            }
        }

        /// <summary>
        /// Gets the steps, each with its number and its output bits.
        /// </summary>
        public IList<DrumStepRow> StepRows
        {
            get { return Enumerable.Range(0, this.Drum.Steps.Length).Select(i => new DrumStepRow(this.Drum, i)).ToList(); }
        }

        /// <summary>
        /// Gets the first output of a step that is no bit to write, or null.
        /// </summary>
        public override string Error
        {
            get
            {
                return this.Drum.Steps.Select((outputs, step) => (outputs ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(o => OperandValidator.CheckIlOperand("ST", o)).Where(e => e != null).Select(e => "Step " + step + ": " + e).FirstOrDefault())
                    .FirstOrDefault(e => e != null);
            }
        }

        private Drum Drum
        {
            get { return (Drum)this.BaseObject; }
        }
    }

    /// <summary>
    /// A step of a drum in the drum assistant: its number and its output bits.
    /// </summary>
    public class DrumStepRow
    {
        private readonly Drum _drum;

        /// <summary>
        /// Initializes a new step row on a step of a drum.
        /// </summary>
        public DrumStepRow(Drum drum, int number)
        {
            this._drum = drum;
            this.Number = number;
        }

        /// <summary>
        /// Gets the number of the step.
        /// </summary>
        public int Number { get; private set; }

        /// <summary>
        /// Gets or sets the output bits of the step, separated by spaces.
        /// </summary>
        public string Outputs
        {
            get
            {
                return this._drum.Steps[this.Number];
            }

            set
            {
                var steps = (string[])this._drum.Steps.Clone();
                steps[this.Number] = (value ?? string.Empty).Trim();
                this._drum.Steps = steps;
            }
        }
    }
}
