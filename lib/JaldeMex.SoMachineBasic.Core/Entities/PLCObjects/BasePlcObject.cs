using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// An object of the controller's memory: its address, its symbol and its comment. An object of the
    /// project keeps its symbol and comment in the project's one store of symbols, by address; an object
    /// out of the project (a grid's copy) keeps its own.
    /// </summary>
    public abstract partial class BasePlcObject : EntityBase
    {
        private string _address;
        private string _symbol;
        private string _comment;
        private ObservableCollection<SymbolEntity> _symbolStore;

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        public string Address
        {
            get { return this._address; }
            set { this.SetValue(ref this._address, value, "Address"); }
        }

        /// <summary>
        /// Gets or sets the symbol.
        /// </summary>
        public string Symbol
        {
            get { var entry = this.StoreEntry(); return this.IsStored ? (entry == null ? string.Empty : entry.Symbol) : this._symbol; }
            set { this.Store(value, true); }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment
        {
            get { var entry = this.StoreEntry(); return this.IsStored ? (entry == null ? string.Empty : entry.Comment) : this._comment; }
            set { this.Store(value, false); }
        }

        /// <summary>
        /// Gets the places of the program that use the object (the POUs), as the object registry found them.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public IList<string> Usages { get; } = new List<string>();

        private bool IsStored
        {
            get { return this._symbolStore != null && !string.IsNullOrEmpty(this._address); }
        }

        /// <summary>
        /// Makes the object keep its symbol and comment in the store; those it held go to the store
        /// when the store has none for its address.
        /// </summary>
        internal void AttachSymbolStore(ObservableCollection<SymbolEntity> store)
        {
            if (this is CustomSymbol || this._symbolStore == store)
            {
                return;
            }

            this._symbolStore = store;
            if (this.IsStored && this.StoreEntry() == null)
            {
                this.Store(this._symbol, true);
                this.Store(this._comment, false);
            }
        }

        /// <summary>
        /// Makes the objects of a list keep their symbols in the store.
        /// </summary>
        internal static void AttachAll(System.Collections.IList objects, ObservableCollection<SymbolEntity> store)
        {
            foreach (var item in (objects ?? new object[0]).OfType<BasePlcObject>())
            {
                item.AttachSymbolStore(store);
            }
        }

        private SymbolEntity StoreEntry()
        {
            return this.IsStored ? this._symbolStore.FirstOrDefault(s => string.Equals(s.Address, this._address, StringComparison.OrdinalIgnoreCase)) : null;
        }

        private void Store(string value, bool symbol)
        {
            if (!this.IsStored)
            {
                if (symbol)
                {
                    this.SetValue(ref this._symbol, value, "Symbol");
                }
                else
                {
                    this.SetValue(ref this._comment, value, "Comment");
                }

                return;
            }

            var entry = this.StoreEntry();
            if (entry == null)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                entry = new SymbolEntity { Address = this._address };
                this._symbolStore.Add(entry);
            }

            if (symbol)
            {
                entry.Symbol = value ?? string.Empty;
            }
            else
            {
                entry.Comment = value ?? string.Empty;
            }

            if (entry.Symbol.Length == 0 && entry.Comment.Length == 0)
            {
                this._symbolStore.Remove(entry);
            }

            this.RaisePropertyChanged(symbol ? "Symbol" : "Comment");
        }
    }
}
