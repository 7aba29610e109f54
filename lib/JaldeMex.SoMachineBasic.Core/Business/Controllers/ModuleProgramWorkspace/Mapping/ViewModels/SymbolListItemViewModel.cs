using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ReservedWordsChecker;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// An object of the symbol list: its address, and its symbol and comment as edited, kept apart
    /// from the project's until they are applied.
    /// </summary>
    public class SymbolListItemViewModel : IDataConfigurationViewModel, INotifyPropertyChanged
    {
        private string _symbol;
        private string _comment;

        public SymbolListItemViewModel(SymbolEntity baseObject)
        {
            this.BaseObject = baseObject;
            this._symbol = baseObject.Symbol;
            this._comment = baseObject.Comment;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the symbol of the project (or a new one for an address without symbol).</summary>
        public SymbolEntity BaseObject { get; private set; }

        BasePlcObject IDataConfigurationViewModel.BaseObject
        {
            get { return this.BaseObject; }
        }

        /// <summary>Gets the fault of a field: a symbol typed that the naming rules refuse.</summary>
        public string this[string columnName]
        {
            get { return columnName == "Symbol" && this._symbol.Length > 0 ? NameRules.Check(this._symbol, new string[0]) : null; }
        }

        /// <summary>Gets or sets the symbol as edited.</summary>
        public string Symbol
        {
            get { return this._symbol; }
            set { this._symbol = value ?? string.Empty; this.OnPropertyChanged("Symbol"); }
        }

        /// <summary>Gets or sets the comment as edited.</summary>
        public string Comment
        {
            get { return this._comment; }
            set { this._comment = value ?? string.Empty; this.OnPropertyChanged("Comment"); }
        }

        /// <summary>Gets a value indicating whether the row may be changed while connected: a symbol and a
        /// comment are no part of the controller's application.</summary>
        public bool IsEditableOnline
        {
            get { return true; }
        }

        /// <summary>Gets a value indicating whether the symbol or the comment differs from the project's.</summary>
        public bool IsModified
        {
            get { return this._symbol != this.BaseObject.Symbol || this._comment != this.BaseObject.Comment; }
        }

        private void OnPropertyChanged(string name)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
                handler(this, new PropertyChangedEventArgs("IsModified"));
            }
        }
    }
}
