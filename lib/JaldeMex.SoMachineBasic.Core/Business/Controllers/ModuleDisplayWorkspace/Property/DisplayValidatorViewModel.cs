using System.Collections.Generic;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property
{
    /// <summary>
    /// A named property of a display view model, shown by the property grids. It validates its value and
    /// keeps its messages for the page (and the part of the page, <see cref="OwnerType"/>) it belongs to;
    /// the display's validator manager gathers them.
    /// </summary>
    public abstract class DisplayValidatorViewModel : INotifyPropertyChanged, IDisplayValidator
    {
        private readonly List<DisplayMessage> _messages = new List<DisplayMessage>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayValidatorViewModel"/> class.
        /// </summary>
        protected DisplayValidatorViewModel(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Occurs when the value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the name of the property.</summary>
        public string Name { get; private set; }

        /// <summary>Gets or sets the page the property belongs to.</summary>
        public DisplayPage Page { get; set; }

        /// <summary>Gets the validator the property reports to.</summary>
        public IDisplayValidator Parent { get; private set; }

        /// <summary>Gets or sets the part of the page the messages are for.</summary>
        public ApplicationOwnerType OwnerType { get; set; }

        /// <summary>Gets the messages of the last validation.</summary>
        public List<DisplayMessage> Messages
        {
            get { return this._messages; }
        }

        /// <summary>
        /// Sets the page and the validator the property reports to.
        /// </summary>
        public void SetValidatorOwner(DisplayPage page, IDisplayValidator parent)
        {
            this.Page = page;
            this.Parent = parent;
            this.Revalidate();
        }

        /// <summary>
        /// Sets the page, the validator and the part of the page, and validates again from no message.
        /// </summary>
        public void SetCleanValidatorOwner(DisplayPage page, IDisplayValidator parent, ApplicationOwnerType ownerType = ApplicationOwnerType.None)
        {
            this.OwnerType = ownerType;
            this.SetValidatorOwner(page, parent);
        }

        /// <summary>
        /// Sets the page and the part of the page the property reports for.
        /// </summary>
        public void SetPropertyValidatorOwner(DisplayPage page, ApplicationOwnerType ownerType)
        {
            this.OwnerType = ownerType;
            this.SetValidatorOwner(page, this.Parent);
        }

        public void AddInformation(string message)
        {
            this.AddMessage(message, DeviceMessageLevel.Information);
        }

        public void AddWarning(string message, bool usePage = true)
        {
            this.AddMessage(message, DeviceMessageLevel.Warning);
        }

        public void AddError(string message)
        {
            this.AddMessage(message, DeviceMessageLevel.Error);
        }

        /// <summary>
        /// Validates the value again and gives the messages to the validator manager.
        /// </summary>
        public void Revalidate()
        {
            this.Check();
            DisplayValidatorManager.Instance.UpdateValidator(this, true);
        }

        /// <summary>
        /// Validates the value again, keeping the messages here only.
        /// </summary>
        public void Check()
        {
            this._messages.Clear();
            this.Validate();
        }

        /// <summary>
        /// Checks the value, adding a message for each fault.
        /// </summary>
        protected abstract void Validate();

        /// <summary>
        /// Sets a field, validates and tells the change.
        /// </summary>
        protected void SetValue<T>(ref T field, T value, string propertyName)
        {
            if (!Equals(field, value))
            {
                field = value;
                this.Revalidate();
                this.RaisePropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Raises PropertyChanged.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void AddMessage(string message, DeviceMessageLevel level)
        {
            this._messages.Add(new DisplayMessage(this.Page, this, message, level) { OwnerType = this.OwnerType });
        }
    }
}
