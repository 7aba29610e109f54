using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator
{
    /// <summary>
    /// Gathers the messages of every validator of the display into one list.
    /// </summary>
    public class DisplayValidatorManager : INotifyPropertyChanged
    {
        private static DisplayValidatorManager _instance;
        private readonly List<IDisplayValidator> _validators = new List<IDisplayValidator>();
        private readonly List<IDisplayValidator> _persistentValidators = new List<IDisplayValidator>();
        private readonly List<object> _updateDisablers = new List<object>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayValidatorManager"/> class.
        /// </summary>
        public DisplayValidatorManager()
        {
            this.Messages = new ObservableCollection<DisplayMessage>();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the manager of the display.
        /// </summary>
        public static DisplayValidatorManager Instance
        {
            get { return _instance ?? (_instance = new DisplayValidatorManager()); }
        }

        /// <summary>
        /// Gets the messages of every validator.
        /// </summary>
        public ObservableCollection<DisplayMessage> Messages { get; private set; }

        /// <summary>
        /// Gets the highest level of the messages: Error, then Warning, then Information, else None.
        /// </summary>
        public DeviceMessageLevel MaxDisplayErrorLevel
        {
            get
            {
                foreach (var level in new[] { DeviceMessageLevel.Error, DeviceMessageLevel.Warning, DeviceMessageLevel.Information })
                {
                    if (this.Messages.Any(m => m.Level == level))
                    {
                        return level;
                    }
                }

                return DeviceMessageLevel.None;
            }
        }

        /// <summary>
        /// Tells whether two message lists hold the same messages in the same order.
        /// </summary>
        public static bool AreEquals(List<DisplayMessage> first, List<DisplayMessage> second)
        {
            if (first.Count != second.Count)
            {
                return false;
            }

            return first.Zip(second, (a, b) => a.Level == b.Level && a.MessageContent == b.MessageContent && a.Page == b.Page && a.OwnerType == b.OwnerType).All(same => same);
        }

        /// <summary>
        /// Gets the text of the validator's worst message (an error, else a warning), or an empty string.
        /// </summary>
        public static string FindMessageLevelError(IDisplayValidator validator)
        {
            if (validator == null || validator.Messages == null)
            {
                return string.Empty;
            }

            var message = validator.Messages.FirstOrDefault(m => m.Level == DeviceMessageLevel.Error)
                          ?? validator.Messages.FirstOrDefault(m => m.Level == DeviceMessageLevel.Warning);
            return message != null ? message.MessageContent : string.Empty;
        }

        /// <summary>
        /// Gets the text of the worst message of a property's content, or an empty string.
        /// </summary>
        public static string FindDataObjectMessageLevelError(Property.ContentSelectorProperty property)
        {
            return property != null && property.DataObject != null ? FindMessageLevelError(property.DataObject) : string.Empty;
        }

        /// <summary>
        /// Validates every property of the display again and rebuilds the message list.
        /// </summary>
        public void ValidateAll()
        {
            foreach (var property in this._validators.OfType<Property.DisplayValidatorViewModel>().ToList())
            {
                property.Check();
            }

            this.UpdateMessageList();
        }

        /// <summary>
        /// Validates again the contents that show an I/O (after a change of the hardware), telling whether
        /// their messages changed.
        /// </summary>
        public bool ValidateIoElements()
        {
            bool changed = false;
            foreach (var variable in this._validators.OfType<IOVariableViewModel>().ToList())
            {
                var before = variable.Messages.Select(m => m.MessageContent).ToList();
                variable.Check();
                changed |= !before.SequenceEqual(variable.Messages.Select(m => m.MessageContent));
            }

            if (changed)
            {
                this.UpdateMessageList();
            }

            return changed;
        }

        /// <summary>
        /// Adds a validator; a persistent one stays when the validators are cleaned.
        /// </summary>
        public void AddValidator(IDisplayValidator validator, bool isPersistent)
        {
            if (!this._validators.Contains(validator))
            {
                this._validators.Add(validator);
            }

            if (isPersistent && !this._persistentValidators.Contains(validator))
            {
                this._persistentValidators.Add(validator);
            }

            this.UpdateMessageList();
        }

        /// <summary>
        /// Takes the new messages of a validator, adding it when it is not known yet.
        /// </summary>
        public void UpdateValidator(IDisplayValidator validator, bool updateMessageList)
        {
            if (!this._validators.Contains(validator))
            {
                this._validators.Add(validator);
            }

            if (updateMessageList)
            {
                this.UpdateMessageList();
            }
        }

        /// <summary>
        /// Removes the validators of a page and their messages.
        /// </summary>
        public void RemovePage(DisplayPage page)
        {
            this._validators.RemoveAll(v => v.Page == page && !this._persistentValidators.Contains(v));
            this.UpdateMessageList();
        }

        /// <summary>
        /// Removes every validator but the persistent ones.
        /// </summary>
        public void CleanValidator()
        {
            this._validators.RemoveAll(v => !this._persistentValidators.Contains(v));
            this.UpdateMessageList();
        }

        /// <summary>
        /// Tells whether a page has an error message.
        /// </summary>
        public bool IsPageContainsErrorMessage(DisplayPage page)
        {
            return page != null && this.Messages.Any(m => m.Page == page && m.Level == DeviceMessageLevel.Error);
        }

        /// <summary>
        /// Stops the message list from following the validators until the same owner enables it again.
        /// </summary>
        public void DisableUpdateMessageList(object owner)
        {
            if (!this._updateDisablers.Contains(owner))
            {
                this._updateDisablers.Add(owner);
            }
        }

        /// <summary>
        /// Lets the message list follow the validators again.
        /// </summary>
        public void EnableUpdateMessageList(object owner)
        {
            this._updateDisablers.Remove(owner);
        }

        /// <summary>
        /// Rebuilds the message list from the validators, unless its update is disabled.
        /// </summary>
        public void UpdateMessageList()
        {
            if (this._updateDisablers.Count > 0)
            {
                return;
            }

            this.Messages.Clear();
            foreach (var message in this._validators.Where(v => v.Messages != null).SelectMany(v => v.Messages))
            {
                this.Messages.Add(message);
            }

            this.RaisePropertyChanged("Messages");
            this.RaisePropertyChanged("MaxDisplayErrorLevel");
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
