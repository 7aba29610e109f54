using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// A configuration grid of objects of a device: the rows are edited copies; Apply stores the
    /// valid copies in the project's objects, Cancel puts the project's values back in the rows. A symbol or
    /// comment given elsewhere (the symbol list, the program's grids) reaches the rows that still show the one
    /// they took; a row's own edit stays.
    /// </summary>
    /// <typeparam name="T">The type of the objects.</typeparam>
    /// <typeparam name="TRow">The type of the rows.</typeparam>
    public abstract class DataObjectsController<T, TRow> : ModuleEditorController, IDisposable
        where T : BasePlcObject
        where TRow : T, IDataObjectViewModel<T>
    {
        private readonly ObservableCollection<SymbolEntity> _symbols;
        private readonly List<SymbolEntity> _followedSymbols = new List<SymbolEntity>();
        private readonly Dictionary<TRow, string[]> _takenSymbols;
        private TRow _selectedDataObjectVm;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataObjectsController{T, TRow}"/> class.
        /// </summary>
        /// <param name="objects">The objects of the project.</param>
        /// <param name="createRow">Makes the row of an object.</param>
        protected DataObjectsController(IEnumerable<T> objects, Func<T, TRow> createRow)
        {
            var list = objects.ToList();
            this._symbols = this.CurrentProject.SoftwareConfiguration.Symbols;
            BasePlcObject.AttachAll(list, this._symbols);
            this.DataObjects = new ObservableCollection<TRow>(list.Select(createRow));
            this._takenSymbols = this.DataObjects.ToDictionary(row => row, TakenSymbol);
            this._symbols.CollectionChanged += this.OnSymbolsChanged;
            this.OnSymbolsChanged(this, null);
        }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        public ObservableCollection<TRow> DataObjects { get; }

        /// <summary>
        /// Gets or sets the selected row.
        /// </summary>
        public TRow SelectedDataObjectVm
        {
            get { return this._selectedDataObjectVm; }
            set
            {
                this._selectedDataObjectVm = value;
                this.RaisePropertyChanged("SelectedDataObjectVm");
            }
        }

        /// <summary>
        /// Tells whether a row holds values the project can take.
        /// </summary>
        /// <param name="row">The row.</param>
        public virtual bool IsValid(TRow row)
        {
            return true;
        }

        /// <summary>
        /// Tells whether some row was changed and every row is valid.
        /// </summary>
        public bool ApplyAllCommandCanExecute()
        {
            return this.DataObjects.Any(IsChanged) && this.DataObjects.All(this.IsValid);
        }

        /// <summary>
        /// Stores every row in the project.
        /// </summary>
        public void ApplyAllCommandExecute()
        {
            foreach (var row in this.DataObjects)
            {
                row.BaseObject.CopyValuesFrom(row);
            }
        }

        /// <summary>
        /// Tells whether some row was changed.
        /// </summary>
        public bool CancelAllCommandCanExecute()
        {
            return this.DataObjects.Any(IsChanged);
        }

        /// <summary>
        /// Puts the project's values back in every row.
        /// </summary>
        public void CancelAllCommandExecute()
        {
            foreach (var row in this.DataObjects)
            {
                row.CopyValuesFrom(row.BaseObject);
            }
        }

        /// <summary>
        /// Tells whether the selected row was changed and is valid.
        /// </summary>
        public bool ApplySelectedCommandCanExecute()
        {
            return this.SelectedDataObjectVm != null && IsChanged(this.SelectedDataObjectVm) && this.IsValid(this.SelectedDataObjectVm);
        }

        /// <summary>
        /// Stores the selected row in the project.
        /// </summary>
        public void ApplySelectedCommandExecute()
        {
            this.SelectedDataObjectVm.BaseObject.CopyValuesFrom(this.SelectedDataObjectVm);
        }

        /// <summary>
        /// Tells whether the selected row was changed.
        /// </summary>
        public bool CancelSelectedCommandCanExecute()
        {
            return this.SelectedDataObjectVm != null && IsChanged(this.SelectedDataObjectVm);
        }

        /// <summary>
        /// Puts the project's values back in the selected row.
        /// </summary>
        public void CancelSelectedCommandExecute()
        {
            this.SelectedDataObjectVm.CopyValuesFrom(this.SelectedDataObjectVm.BaseObject);
        }

        /// <summary>
        /// Stops following the project's symbols.
        /// </summary>
        public void Dispose()
        {
            this._symbols.CollectionChanged -= this.OnSymbolsChanged;
            this._followedSymbols.ForEach(entry => entry.PropertyChanged -= this.OnSymbolChanged);
        }

        private static bool IsChanged(TRow row)
        {
            return !row.BaseObject.HasSameValues(row);
        }

        private static string[] TakenSymbol(TRow row)
        {
            return new[] { row.BaseObject.Symbol, row.BaseObject.Comment };
        }

        private void OnSymbolsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this._followedSymbols.ForEach(entry => entry.PropertyChanged -= this.OnSymbolChanged);
            this._followedSymbols.Clear();
            this._followedSymbols.AddRange(this._symbols);
            this._followedSymbols.ForEach(entry => entry.PropertyChanged += this.OnSymbolChanged);
            this.OnSymbolChanged(this, null);
        }

        private void OnSymbolChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var row in this.DataObjects)
            {
                var taken = this._takenSymbols[row];
                if (row.Symbol == taken[0])
                {
                    row.Symbol = row.BaseObject.Symbol;
                }

                if (row.Comment == taken[1])
                {
                    row.Comment = row.BaseObject.Comment;
                }

                this._takenSymbols[row] = TakenSymbol(row);
            }
        }
    }
}
