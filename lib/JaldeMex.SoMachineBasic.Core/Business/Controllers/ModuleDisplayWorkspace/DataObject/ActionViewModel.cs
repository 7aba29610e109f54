using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject
{
    /// <summary>
    /// What an event does, as the list of its parameters the event assistant shows.
    /// </summary>
    public abstract class ActionViewModel : ObservableCollection<DisplayValidatorViewModel>
    {
        /// <summary>Gets the kind of action.</summary>
        public abstract ActionType TypeAction { get; }

        /// <summary>
        /// Makes the action of a model: a navigation, a function, or none.
        /// </summary>
        public static ActionViewModel Create(KP_Action model)
        {
            switch (model.Type)
            {
                case ActionType.Navigation:
                    return new NavigationViewModel { Destination = model.Destination };
                case ActionType.InvokeFunction:
                    return FunctionViewModel.FromModel(model);
                default:
                    return null;
            }
        }

        /// <summary>Writes the action to its model.</summary>
        public abstract void ToModel(KP_Action model);
    }

    /// <summary>
    /// A function run on a variable: its parameters are the function (0), the variable (1) and, as the
    /// function needs them, the value (2: SET, FORCE, INCREMENT, LowerThan, ComputeMinMax) and the
    /// limits (3 the minimum, 4 the maximum: INCREMENT, BarGraphMaxMin).
    /// </summary>
    public class FunctionViewModel : ActionViewModel
    {
        private FunctionType _id;

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionViewModel"/> class, a SET.
        /// </summary>
        public FunctionViewModel()
        {
            this.Id = FunctionType.Set;
        }

        /// <summary>Gets the kind of action: a function.</summary>
        public override ActionType TypeAction
        {
            get { return ActionType.InvokeFunction; }
        }

        /// <summary>
        /// Gets or sets the function; setting it makes its parameters again (the variable is kept).
        /// </summary>
        public FunctionType Id
        {
            get { return this._id; }
            set
            {
                var variable = this.Count > 1 ? (ParameterSelectorProperty)this[1] : new ParameterSelectorProperty("Variable");
                this._id = value;
                this.Clear();
                var function = new ComboBoxProperty("Function") { Value = value };
                this.Add(function);
                this.Add(variable);
                int count = ParameterCount(value);
                foreach (var name in new[] { "Value", "Min", "Max" }.Take(count - 2))
                {
                    this.Add(new ParameterSelectorProperty(name));
                }

                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Id"));
            }
        }

        /// <summary>
        /// Gets the number of parameters of a function, the function itself included.
        /// </summary>
        public static int ParameterCount(FunctionType function)
        {
            switch (function)
            {
                case FunctionType.TOGGLE:
                case FunctionType.UNFORCE:
                case FunctionType.Clear:
                    return 2;
                case FunctionType.INCREMENT:
                case FunctionType.BarGraphMaxMin:
                    return 5;
                default:
                    return 3;
            }
        }

        /// <summary>
        /// Reads a function from its model.
        /// </summary>
        public static FunctionViewModel FromModel(KP_Action model)
        {
            var function = new FunctionViewModel { Id = model.Function };
            ((ParameterSelectorProperty)function[1]).SetDataObject(VariableViewModel.Create(model.Variable));
            var values = new[] { model.Value, model.Min, model.Max };
            for (int i = 2; i < function.Count; i++)
            {
                int value;
                if (int.TryParse(values[i - 2], out value))
                {
                    ((ParameterSelectorProperty)function[i]).SetDataObject(new WordValueViewModel(value));
                }
                else if (values[i - 2] != null)
                {
                    ((ParameterSelectorProperty)function[i]).SetDataObject(VariableViewModel.Create(values[i - 2]));
                }
            }

            return function;
        }

        /// <summary>
        /// Writes the function and its parameters to the model.
        /// </summary>
        public override void ToModel(KP_Action model)
        {
            model.Type = this.TypeAction;
            model.Function = this.Id;
            model.Variable = Text(1);
            model.Value = Text(2);
            model.Min = Text(3);
            model.Max = Text(4);
        }

        private string Text(int index)
        {
            if (index >= this.Count)
            {
                return null;
            }

            var data = ((ParameterSelectorProperty)this[index]).DataObject;
            return data != null && !(data is ErrorParameterViewModel) ? data.DisplayedText : null;
        }
    }
}
