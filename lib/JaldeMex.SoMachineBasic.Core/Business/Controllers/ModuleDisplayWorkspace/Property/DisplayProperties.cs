using System;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property
{
    /// <summary>
    /// A yes/no property.
    /// </summary>
    public class BoolProperty : DisplayValidatorViewModel
    {
        private bool _value;

        public BoolProperty(string name, bool value = false)
            : base(name)
        {
            this._value = value;
        }

        public bool Value
        {
            get { return this._value; }
            set { this.SetValue(ref this._value, value, "Value"); }
        }

        protected override void Validate()
        {
        }
    }

    /// <summary>
    /// A property chosen in a list: the items are the text shown (Item1) and the value kept (Item2).
    /// A value that is not in the list is an error.
    /// </summary>
    public class ComboBoxProperty : DisplayValidatorViewModel
    {
        private object _value;

        public ComboBoxProperty(string name)
            : base(name)
        {
            this.AvailableItems = new ObservableCollection<Tuple<object, object>>();
        }

        public ObservableCollection<Tuple<object, object>> AvailableItems { get; private set; }

        public object Value
        {
            get { return this._value; }
            set { this.SetValue(ref this._value, value, "Value"); }
        }

        protected override void Validate()
        {
            if (this._value == null)
            {
                return;
            }

            foreach (var item in this.AvailableItems)
            {
                if (Equals(item.Item2, this._value))
                {
                    return;
                }
            }

            this.AddError(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", this.Name, this._value));
        }
    }

    /// <summary>
    /// A text written on the display (a title, a button caption): it must not be empty, must hold only the
    /// characters the display can show and must fit its length.
    /// </summary>
    public class ButtonTextProperty : DisplayValidatorViewModel
    {
        private string _value;

        public ButtonTextProperty(string name, int maxLength, string value = "", bool allowEmpty = false)
            : base(name)
        {
            this.MaxLength = maxLength;
            this.AllowEmpty = allowEmpty;
            this._value = value;
        }

        /// <summary>Gets a value indicating whether the text may be empty (another text is shown then).</summary>
        public bool AllowEmpty { get; private set; }

        /// <summary>Gets the greatest number of characters of the text.</summary>
        public int MaxLength { get; private set; }

        public string Value
        {
            get { return this._value; }
            set { this.SetValue(ref this._value, value, "Value"); }
        }

        /// <summary>Gets a value indicating whether the text is one the display can show.</summary>
        public bool IsTextValid
        {
            get { return this.Messages.Count == 0; }
        }

        protected override void Validate()
        {
            if (string.IsNullOrEmpty(this._value))
            {
                if (!this.AllowEmpty)
                {
                    this.AddError(this.Name);
                }
            }
            else if (this._value.Length > this.MaxLength || AsciiExtension.IsSerializable(this._value, true) != -1)
            {
                this.AddError(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", this.Name, this._value));
            }
        }
    }

    /// <summary>
    /// A property that shows a content (a text, a label, a value, a variable): the content is a data object,
    /// replaced as a whole; its messages are the content's.
    /// </summary>
    public class ContentSelectorProperty : DisplayValidatorViewModel
    {
        private DisplayDataObjectViewModel _dataObject;

        public ContentSelectorProperty(string name, DisplayDataObjectViewModel dataObject = null)
            : base(name)
        {
            this._dataObject = dataObject;
        }

        public DisplayDataObjectViewModel DataObject
        {
            get { return this._dataObject; }
        }

        /// <summary>
        /// Replaces the content, letting the former one go.
        /// </summary>
        public void SetDataObject(DisplayDataObjectViewModel dataObject)
        {
            if (this._dataObject != null && !ReferenceEquals(this._dataObject, dataObject))
            {
                this._dataObject.Dispose();
            }

            this.SetValue(ref this._dataObject, dataObject, "DataObject");
        }

        protected override void Validate()
        {
            if (this._dataObject != null)
            {
                this._dataObject.Page = this.Page;
                this._dataObject.OwnerType = this.OwnerType;
                this._dataObject.Check();
                this.Messages.AddRange(this._dataObject.Messages);
            }
        }
    }

    /// <summary>
    /// A parameter of a function (its variable, its value, its limits).
    /// </summary>
    public class ParameterSelectorProperty : ContentSelectorProperty
    {
        public ParameterSelectorProperty(string name, DisplayDataObjectViewModel dataObject = null)
            : base(name, dataObject)
        {
        }
    }
}
