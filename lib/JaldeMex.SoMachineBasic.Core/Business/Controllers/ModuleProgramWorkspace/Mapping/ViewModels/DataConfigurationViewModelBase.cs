using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of an object configuration grid (an object of the program or an I/O object of the
    /// hardware). The grid edits a copy of the object (BaseObject); the
    /// edits reach the project's object only when they are applied and valid, and a cancel brings the
    /// copy back to the project's values.
    /// </summary>
    public class DataConfigurationViewModelBase : INotifyPropertyChanged, IDataConfigurationViewModel
    {
        private readonly BasePlcObject _source;

        /// <summary>
        /// Initializes a new row on an object of the project.
        /// </summary>
        /// <param name="source">the object of the project</param>
        public DataConfigurationViewModelBase(BasePlcObject source)
        {
            this._source = source;
            this.BaseObject = (BasePlcObject)Activator.CreateInstance(source.GetType());
            this.BaseObject.CopyValuesFrom(source);
            this.BaseObject.PropertyChanged += (s, e) => this.RaisePropertyChanged("Dirty");
            this.IsEditableOnline = true;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the copy of the object that the grid edits.
        /// </summary>
        public BasePlcObject BaseObject { get; private set; }

        /// <summary>
        /// Gets or sets the symbol of the object; a symbol that is not valid (as the symbol list checks it) is refused.
        /// </summary>
        public string Symbol
        {
            get { return this.BaseObject.Symbol; }
            set
            {
                if (string.IsNullOrEmpty(value) || Symbols.SymbolFile.CheckSymbol(value) == null)
                {
                    this.BaseObject.Symbol = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the comment of the object.
        /// </summary>
        public string Comment
        {
            get { return this.BaseObject.Comment; }
            set { this.BaseObject.Comment = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the row holds edits not applied to the project yet.
        /// </summary>
        public bool Dirty
        {
            get { return !this.BaseObject.HasSameValues(this._source); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the rungs of the application use the object.
        /// </summary>
        public bool Used { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the row may be changed while the controller is connected
        /// (its fields that may change online; true unless set otherwise).
        /// </summary>
        public bool IsEditableOnline { get; set; }

        /// <summary>
        /// Gets the fault of the edited values, or null when they are valid.
        /// </summary>
        public virtual string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the fault of a field: the row's entry fault is shown on the kind's value fields, the
        /// address, the use, the symbol and the comment have none.
        /// </summary>
        public string this[string columnName]
        {
            get { return columnName == "Symbol" || columnName == "Comment" || columnName == "Used" || columnName == "BaseObject.Address" ? null : this.Error; }
        }

        /// <summary>
        /// Writes the edits to the project's object when they are valid.
        /// </summary>
        /// <returns>false when the edits are not valid (and are kept in the row)</returns>
        public bool SetClean()
        {
            if (this.Error != null)
            {
                return false;
            }

            this._source.CopyValuesFrom(this.BaseObject);
            this.RaisePropertyChanged("Dirty");
            return true;
        }

        /// <summary>
        /// Brings the row back to the project's values.
        /// </summary>
        public void Cancel()
        {
            this.BaseObject.CopyValuesFrom(this._source);
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
