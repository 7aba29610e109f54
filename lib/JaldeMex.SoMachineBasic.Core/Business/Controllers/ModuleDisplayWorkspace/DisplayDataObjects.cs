using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// A content of the display (a text, a value, a variable) as a property object: it is checked and
    /// written to the model as an attribute's data.
    /// </summary>
    public abstract class DisplayDataObjectViewModel : DisplayValidatorViewModel, System.IDisposable
    {
        protected DisplayDataObjectViewModel(string name)
            : base(name)
        {
        }

        /// <summary>Gets the text the editor shows for the content.</summary>
        public abstract string DisplayedText { get; }

        /// <summary>Gets the kind of the content.</summary>
        public abstract ContentType TypeContent { get; }

        /// <summary>
        /// Reads a content from the model: a label, a text or a variable (by its address's prefix).
        /// </summary>
        public static DisplayDataObjectViewModel FromModel(DataObjectBase model)
        {
            var label = model as Label;
            if (label != null)
            {
                return new TextParameterViewModel { Value = label.Name, IsLabel = true };
            }

            var text = model as Text;
            if (text != null)
            {
                return new CustomTextViewModel { Value = text.TextValue };
            }

            var variable = model as Variable;
            return variable != null ? VariableViewModel.Create(variable.Address) : null;
        }

        /// <summary>Writes the content to the model.</summary>
        public abstract DataObjectBase ToModel();

        /// <summary>
        /// Drops the content's messages.
        /// </summary>
        public virtual void Dispose()
        {
            this.Messages.Clear();
            Validator.DisplayValidatorManager.Instance.UpdateMessageList();
        }
    }

    /// <summary>
    /// A text entered by the user, or the key of a user label.
    /// </summary>
    public class TextParameterViewModel : DisplayDataObjectViewModel
    {
        private string _value;

        public TextParameterViewModel()
            : base("Text")
        {
        }

        public string Value
        {
            get { return this._value; }
            set { this.SetValue(ref this._value, value, "Value"); }
        }

        /// <summary>Gets or sets a value indicating whether the text is the key of a user label.</summary>
        public bool IsLabel { get; set; }

        public override string DisplayedText
        {
            get { return this.Value ?? string.Empty; }
        }

        public override ContentType TypeContent
        {
            get { return this.IsLabel ? ContentType.Label : ContentType.Text; }
        }

        public override DataObjectBase ToModel()
        {
            return this.IsLabel ? (DataObjectBase)new Label { Name = this.Value } : new Text { TextValue = this.Value };
        }

        protected override void Validate()
        {
        }
    }

    /// <summary>
    /// A fixed text written by the user (a unit, a caption).
    /// </summary>
    public class CustomTextViewModel : TextParameterViewModel
    {
        /// <summary>Gets or sets the text.</summary>
        public string Text
        {
            get { return this.Value; }
            set { this.Value = value; }
        }

        /// <summary>Tells that the text shown changed.</summary>
        public void OnDisplayedTextChanged()
        {
            this.RaisePropertyChanged("DisplayedText");
        }
    }

    /// <summary>
    /// An entry refused: the text entered is kept as it was typed and is an error of the parameter
    /// (<see cref="ParameterKey"/>), its message the business resource named <see cref="ErrorKey"/>.
    /// </summary>
    public class ErrorParameterViewModel : TextParameterViewModel
    {
        public string ParameterKey { get; set; }

        public bool IsRequired { get; set; }

        public string ErrorKey { get; set; }

        protected override void Validate()
        {
            if (this.IsRequired || !string.IsNullOrEmpty(this.Value))
            {
                string text = Resources.LocalizationResources.ResourceManager.GetString(this.ErrorKey ?? string.Empty, Resources.LocalizationResources.Culture) ?? this.ErrorKey;
                this.AddError(string.Format(CultureInfo.CurrentCulture, "{0} ({1}: {2})", text, this.ParameterKey, this.Value));
            }
        }
    }

    /// <summary>
    /// A constant value.
    /// </summary>
    public abstract class ValueParameterViewModel : DisplayDataObjectViewModel
    {
        protected ValueParameterViewModel()
            : base("Value")
        {
        }

        public override ContentType TypeContent
        {
            get { return ContentType.Value; }
        }

        public override DataObjectBase ToModel()
        {
            return new Text { TextValue = this.DisplayedText };
        }

        protected override void Validate()
        {
        }
    }

    /// <summary>
    /// A word value (-32768..32767, or a wider value for double words).
    /// </summary>
    public class WordValueViewModel : ValueParameterViewModel
    {
        public WordValueViewModel(int value)
        {
            this.Value = value;
        }

        public int Value { get; private set; }

        public override string DisplayedText
        {
            get { return this.Value.ToString(CultureInfo.InvariantCulture); }
        }
    }

    /// <summary>
    /// A bit value (FORCE, SET of a bit).
    /// </summary>
    public class BitValueViewModel : ValueParameterViewModel
    {
        private bool _bit;

        public bool Bit
        {
            get { return this._bit; }
            set { this.SetValue(ref this._bit, value, "Bit"); }
        }

        public override string DisplayedText
        {
            get { return this.Bit ? "1" : "0"; }
        }
    }

    /// <summary>
    /// A variable of the controller, read from its address: %M (bits), %MW, %MD, %MF (memory), %I, %Q
    /// (I/O bits), %IW, %QW (I/O words), with an index.
    /// </summary>
    public abstract class VariableViewModel : DisplayDataObjectViewModel
    {
        private static readonly Regex AddressPattern = new Regex(@"^%(M|MW|MD|MF|I|Q|IW|QW|KW)(\d+(\.\d+)*)$", RegexOptions.IgnoreCase);

        protected VariableViewModel(string address)
            : base("Variable")
        {
            this.Address = address.ToUpperInvariant();
        }

        public string Address { get; private set; }

        public override string DisplayedText
        {
            get { return this.Address; }
        }

        public override ContentType TypeContent
        {
            get { return ContentType.Variable; }
        }

        /// <summary>
        /// Makes the variable of an address, or null when the address is not one of a display variable.
        /// </summary>
        public static VariableViewModel Create(string address)
        {
            var match = AddressPattern.Match(address ?? string.Empty);
            if (!match.Success)
            {
                return null;
            }

            switch (match.Groups[1].Value.ToUpperInvariant())
            {
                case "M":
                    return new MemoryVariableViewModel(address, MemoryType.Mx);
                case "MW":
                    return new MemoryVariableViewModel(address, MemoryType.MW);
                case "MD":
                    return new MemoryVariableViewModel(address, MemoryType.MD);
                case "MF":
                    return new MemoryVariableViewModel(address, MemoryType.MF);
                case "I":
                case "Q":
                    return new IOBitVariableViewModel(address);
                default:
                    return new IOVariableViewModel(address);
            }
        }

        public override DataObjectBase ToModel()
        {
            return new Variable { Address = this.Address };
        }

        protected override void Validate()
        {
        }
    }

    /// <summary>A memory variable: %M, %MW, %MD, %MF.</summary>
    public class MemoryVariableViewModel : VariableViewModel
    {
        public MemoryVariableViewModel(string address, MemoryType memory)
            : base(address)
        {
            this.Memory = memory;
        }

        public MemoryType Memory { get; private set; }
    }

    /// <summary>An I/O word or a constant word: %IW, %QW, %KW. An I/O must be one of the project's hardware.</summary>
    public class IOVariableViewModel : VariableViewModel
    {
        public IOVariableViewModel(string address)
            : base(address)
        {
        }

        protected override void Validate()
        {
            var project = Entities.SoMachineBasicContext.Instance.CurrentProject;
            if (project == null || this.Address.StartsWith("%KW", System.StringComparison.Ordinal))
            {
                return;
            }

            var plc = project.HardwareConfiguration.Plc;
            var devices = new Entities.PLCObjects.DeviceEntities.DeviceObject[] { plc.Cpu, plc.Cartridge1, plc.Cartridge2 }.Concat(plc.Extensions).Where(d => d != null);
            bool exists = devices.Any(d => d.DigitalInputs.Cast<Entities.PLCObjects.BasePlcObject>().Concat(d.DigitalOutputs).Concat(d.AnalogInputs).Concat(d.AnalogOutputs)
                .Any(io => string.Equals(io.Address, this.Address, System.StringComparison.OrdinalIgnoreCase)));
            if (!exists)
            {
                this.AddError(this.Address);
            }
        }
    }

    /// <summary>An I/O bit: %I, %Q.</summary>
    public class IOBitVariableViewModel : IOVariableViewModel
    {
        public IOBitVariableViewModel(string address)
            : base(address)
        {
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>The kinds of graph a content box draws.</summary>
    public enum Graph
    {
        Bar,
        BarSmall,
        VuMeter
    }

    /// <summary>
    /// A graph of a value between a minimum and a maximum, with a unit.
    /// </summary>
    public class ValueGraphViewModel : DisplayDataObjectViewModel
    {
        public ValueGraphViewModel(Graph graph)
            : base("ValueGraph")
        {
            this.Graph = graph;
            this.Value = new TextParameterViewModel();
            this.Unit = new CustomTextViewModel();
            this.Min = new TextParameterViewModel();
            this.Max = new TextParameterViewModel();
        }

        public Graph Graph { get; private set; }

        public DisplayDataObjectViewModel Value { get; set; }

        public DisplayDataObjectViewModel Unit { get; set; }

        public DisplayDataObjectViewModel Min { get; set; }

        public DisplayDataObjectViewModel Max { get; set; }

        public override string DisplayedText
        {
            get { return this.Value.DisplayedText; }
        }

        public override ContentType TypeContent
        {
            get { return ContentType.ValueGraph; }
        }

        public override DataObjectBase ToModel()
        {
            return new Text { TextValue = this.Graph.ToString() };
        }

        /// <summary>
        /// Writes the graph to the object of its box: its kind (attribute "Graph") and its variable, unit and
        /// limits, under the names a graph page gives its graph's object.
        /// </summary>
        public void ToObject(KP_Object model)
        {
            model.Attributes.Add(new KP_Attribute { Name = "Graph", DataObject = this.ToModel() });
            model.Attributes.Add(new KP_Attribute { Name = "GraphValue", DataObject = this.Value.ToModel() });
            model.Attributes.Add(new KP_Attribute { Name = "Unit", DataObject = this.Unit.ToModel() });
            model.Attributes.Add(new KP_Attribute { Name = "Min", DataObject = this.Min.ToModel() });
            model.Attributes.Add(new KP_Attribute { Name = "Max", DataObject = this.Max.ToModel() });
        }

        /// <summary>
        /// Reads the graph of an object (a box holding a graph, or the graph of a graph page, whose parts are
        /// named with the graph's number: GraphValue1...); null when the object names no graph.
        /// </summary>
        public static ValueGraphViewModel FromObject(KP_Object model)
        {
            var kind = model.Attributes.Where(a => a.Name == "Graph").Select(a => a.DataObject).OfType<Text>().FirstOrDefault();
            Graph graph;
            if (kind == null || !System.Enum.TryParse(kind.TextValue, out graph))
            {
                return null;
            }

            var result = new ValueGraphViewModel(graph);
            System.Func<string, DisplayDataObjectViewModel, DisplayDataObjectViewModel> part = (name, kept) =>
            {
                var attribute = model.Attributes.FirstOrDefault(a => a.Name.StartsWith(name, System.StringComparison.Ordinal));
                return (attribute != null ? FromModel(attribute.DataObject) : null) ?? kept;
            };
            result.Value = part("GraphValue", result.Value);
            result.Unit = part("Unit", result.Unit);
            result.Min = part("Min", result.Min);
            result.Max = part("Max", result.Max);
            return result;
        }

        protected override void Validate()
        {
        }
    }

    /// <summary>
    /// An image of the display's library, by its name.
    /// </summary>
    public class ImageViewModel : DisplayDataObjectViewModel
    {
        public ImageViewModel(string imageName)
            : base("Image")
        {
            this.ImageName = imageName;
        }

        public string ImageName { get; private set; }

        public override string DisplayedText
        {
            get { return this.ImageName; }
        }

        public override ContentType TypeContent
        {
            get { return ContentType.Image; }
        }

        public override DataObjectBase ToModel()
        {
            return new Text { TextValue = this.ImageName };
        }

        protected override void Validate()
        {
        }
    }
}
