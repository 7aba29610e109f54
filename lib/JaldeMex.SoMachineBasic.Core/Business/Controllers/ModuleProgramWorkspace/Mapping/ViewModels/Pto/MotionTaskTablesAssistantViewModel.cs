using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto
{
    /// <summary>
    /// The assistant of a motion task table: it edits copies of the table's steps, tells their faults,
    /// the step kinds the selected step may take and the velocity profile the steps draw, and writes
    /// the steps to the table only when they are all valid.
    /// </summary>
    public class MotionTaskTablesAssistantViewModel : INotifyPropertyChanged
    {
        private readonly MotionTaskTable _source;
        private MotionStep _selectedStep;

        /// <summary>
        /// Initializes a new assistant on a motion task table of the project.
        /// </summary>
        public MotionTaskTablesAssistantViewModel(MotionTaskTable source)
        {
            this._source = source;
            this.Steps = new ObservableCollection<MotionStep>();
            this.AvailableStepTypes = new ObservableCollection<MotionStepTypeEnum>();
            this.AddStepCommand = new DelegateCommand(() => this.AddStep(new MotionStep { Pto = this.Steps.Select(s => s.Pto).LastOrDefault(), Step = MotionStepTypeEnum.MoveRelative }), () => true);
            this.RemoveStepCommand = new DelegateCommand(() => this.Steps.Remove(this.SelectedStep), () => this.SelectedStep != null);
            this.CleanCurrentViewModel();
        }

        /// <summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the edited steps.</summary>
        public ObservableCollection<MotionStep> Steps { get; private set; }

        /// <summary>Gets or sets the selected step.</summary>
        public MotionStep SelectedStep
        {
            get { return this._selectedStep; }
            set
            {
                this._selectedStep = value;
                this.RaisePropertyChanged("SelectedStep");
                ((DelegateCommand)this.RemoveStepCommand).RaiseCanExecuteChanged();
                this.UpdateSelectedStepAvailability();
            }
        }

        /// <summary>Gets the step kinds the selected step may take.</summary>
        public ObservableCollection<MotionStepTypeEnum> AvailableStepTypes { get; private set; }

        /// <summary>Gets the command that adds a step at the end (a relative move on the last step's output).</summary>
        public ICommand AddStepCommand { get; private set; }

        /// <summary>Gets the command that removes the selected step.</summary>
        public ICommand RemoveStepCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the steps differ from the table's.
        /// </summary>
        public bool DeepDirty
        {
            get
            {
                return this.Steps.Count != this._source.MotionSteps.Count
                    || this.Steps.Where((s, i) => !s.HasSameValues(this._source.MotionSteps[i])).Any();
            }
        }

        /// <summary>
        /// Gets the faults of the steps against the pulse train outputs of the project's CPU.
        /// </summary>
        public IList<string> Errors
        {
            get { return this.Copy(this.Steps).Validate(Ptos()); }
        }

        /// <summary>
        /// Gets the velocity profile of the steps: (time in s, velocity) points, each move ramping to its
        /// velocity at its acceleration, holding it while it covers its distance and ramping down at its
        /// deceleration unless the next step blends with it; a delay holds the axis still.
        /// </summary>
        public IList<KeyValuePair<double, double>> ProfilePoints
        {
            get
            {
                var points = new List<KeyValuePair<double, double>> { new KeyValuePair<double, double>(0, 0) };
                double time = 0, velocity = 0, position = 0;
                for (int i = 0; i < this.Steps.Count; i++)
                {
                    var step = this.Steps[i];
                    if (step.Step == MotionStepTypeEnum.SetPosition)
                    {
                        position = step.Position;
                        continue;
                    }

                    double target = step.Step == MotionStepTypeEnum.Halt || !step.IsMove ? 0 : step.Velocity;
                    double ramp = target > velocity ? step.Acceleration : step.Deceleration;
                    time += ramp > 0 ? System.Math.Abs(target - velocity) / ramp : 0;
                    points.Add(new KeyValuePair<double, double>(time, target));
                    double distance = step.Step == MotionStepTypeEnum.MoveAbsolute ? step.Position - position : step.Step == MotionStepTypeEnum.MoveRelative ? step.Position : 0;
                    position += distance;
                    var blends = i + 1 < this.Steps.Count && this.Steps[i + 1].Next == MotionStepNextEnum.BlendingPrevious;
                    if (target > 0 && step.Step != MotionStepTypeEnum.MoveVelocity)
                    {
                        time += System.Math.Abs(distance) / target;
                        points.Add(new KeyValuePair<double, double>(time, target));
                    }

                    velocity = target;
                    if (!blends && velocity > 0 && step.Step != MotionStepTypeEnum.MoveVelocity)
                    {
                        time += step.Deceleration > 0 ? velocity / step.Deceleration : 0;
                        velocity = 0;
                        points.Add(new KeyValuePair<double, double>(time, 0));
                    }

                    if (step.Next == MotionStepNextEnum.Delay)
                    {
                        time += step.Delay / 1000.0;
                        points.Add(new KeyValuePair<double, double>(time, velocity));
                    }
                }

                return points;
            }
        }

        /// <summary>
        /// Tells the step kinds the selected step may take: any kind, but a halt only after a step. The list
        /// is left as it is when it does not change (the step grid's choice shown keeps its kind).
        /// </summary>
        public void UpdateSelectedStepAvailability()
        {
            var index = this.Steps.IndexOf(this.SelectedStep);
            var types = System.Enum.GetValues(typeof(MotionStepTypeEnum)).Cast<MotionStepTypeEnum>()
                .Where(type => type != MotionStepTypeEnum.MultipleAxes && (type != MotionStepTypeEnum.Halt || index > 0)).ToList();
            if (!types.SequenceEqual(this.AvailableStepTypes))
            {
                this.AvailableStepTypes.Clear();
                types.ForEach(this.AvailableStepTypes.Add);
            }
        }

        /// <summary>
        /// Writes the steps to the table when they are all valid.
        /// </summary>
        /// <returns>false when a step is not valid (the steps stay in the assistant)</returns>
        public bool SaveCurrentViewModel()
        {
            if (this.Errors.Count > 0)
            {
                return false;
            }

            this._source.MotionSteps.Clear();
            foreach (var step in this.Copy(this.Steps).MotionSteps)
            {
                this._source.MotionSteps.Add(step);
            }

            this.RaisePropertyChanged("DeepDirty");
            return true;
        }

        /// <summary>
        /// Brings the steps back to the table's.
        /// </summary>
        public void CleanCurrentViewModel()
        {
            this.Steps.Clear();
            foreach (var step in this.Copy(this._source.MotionSteps).MotionSteps)
            {
                this.AddStep(step);
            }

            this.SelectedStep = this.Steps.FirstOrDefault();
            this.RaisePropertyChanged("ProfilePoints");
        }

        private void AddStep(MotionStep step)
        {
            step.PropertyChanged += (s, e) => this.RaisePropertyChanged("ProfilePoints");
            this.Steps.Add(step);
        }

        private MotionTaskTable Copy(IEnumerable<MotionStep> steps)
        {
            var table = new MotionTaskTable();
            foreach (var step in steps)
            {
                var copy = new MotionStep();
                copy.CopyValuesFrom(step);
                table.MotionSteps.Add(copy);
            }

            return table;
        }

        private static IEnumerable<PulseTrainOutput> Ptos()
        {
            var cpu = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu;
            return cpu == null ? Enumerable.Empty<PulseTrainOutput>() : cpu.PulseTrainOutputs;
        }

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
