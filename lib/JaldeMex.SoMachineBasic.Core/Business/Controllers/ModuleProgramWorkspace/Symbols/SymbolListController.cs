using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Writers;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// The symbol list: the project's symbols and the objects the program uses, their symbols and
    /// comments edited then applied or cancelled, and the import and export of symbol files.
    /// </summary>
    public class SymbolListController : BaseController<ISymbolListView>
    {
        private static readonly Regex AddressInCode = new Regex(@"%(MW|M|SW|S|KW|IW|QW|I|Q)\d+(\.\d+)?", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private SymbolListItemViewModel _selectedSymbolItemViewModel;
        private string _searchText = string.Empty;
        private string _newAddress = string.Empty;
        private string _newSymbol = string.Empty;
        private string _newComment = string.Empty;
        private string _importFilePath = string.Empty;
        private string _exportDirectory = string.Empty;
        private string _exportFileName = string.Empty;

        public SymbolListController()
        {
            this.SymbolListItemViewModels = new ObservableCollection<SymbolListItemViewModel>();
            this.SelectedSymbolItemsViewModels = new ObservableCollection<SymbolListItemViewModel>();
            this.Separators = new List<string> { ";", ",", "Tab" };
            this.Separator = ";";
            this.Codepages = new List<Encoding> { Encoding.UTF8, Encoding.Unicode, Encoding.ASCII };
            this.Codepage = Encoding.UTF8;
            this.ExportHeaders = true;
            this.ExportComments = true;
            this.LastReport = new List<ReportMessage>();
        }

        /// <summary>Occurs when the cross references of an object (its address) are asked.</summary>
        public event EventHandler<CrossReferencesRequestEventArgs> CrossReferencesRequested;

        /// <summary>Gets or sets the program workspace the list is shown in (it tells whether its objects may be dragged).</summary>
        public ProgramWorkspaceController ProgramWorkspaceController { get; set; }

        /// <summary>Gets the objects of the list.</summary>
        public ObservableCollection<SymbolListItemViewModel> SymbolListItemViewModels { get; private set; }

        /// <summary>Gets the selected objects.</summary>
        public ObservableCollection<SymbolListItemViewModel> SelectedSymbolItemsViewModels { get; private set; }

        /// <summary>Gets or sets the object shown.</summary>
        public SymbolListItemViewModel SelectedSymbolItemViewModel
        {
            get { return this._selectedSymbolItemViewModel; }
            set { this._selectedSymbolItemViewModel = value; this.RaisePropertyChanged("SelectedSymbolItemViewModel"); }
        }

        /// <summary>Gets or sets the address or symbol searched.</summary>
        public string SearchText
        {
            get { return this._searchText; }
            set { this._searchText = value ?? string.Empty; this.RaisePropertyChanged("SearchText"); }
        }

        /// <summary>Gets or sets the address of the symbol to add.</summary>
        public string NewAddress
        {
            get { return this._newAddress; }
            set { this._newAddress = value ?? string.Empty; this.RaisePropertyChanged("NewAddress"); }
        }

        /// <summary>Gets or sets the symbol to add.</summary>
        public string NewSymbol
        {
            get { return this._newSymbol; }
            set { this._newSymbol = value ?? string.Empty; this.RaisePropertyChanged("NewSymbol"); }
        }

        /// <summary>Gets or sets the comment of the symbol to add.</summary>
        public string NewComment
        {
            get { return this._newComment; }
            set { this._newComment = value ?? string.Empty; this.RaisePropertyChanged("NewComment"); }
        }

        /// <summary>Gets the field separators of a symbol file.</summary>
        public List<string> Separators { get; private set; }

        /// <summary>Gets or sets the field separator.</summary>
        public string Separator { get; set; }

        /// <summary>Gets the encodings a file can be written in.</summary>
        public List<Encoding> Codepages { get; private set; }

        /// <summary>Gets or sets the encoding of the exported file.</summary>
        public Encoding Codepage { get; set; }

        /// <summary>Gets or sets the file to import.</summary>
        public string ImportFilePath
        {
            get { return this._importFilePath; }
            set { this._importFilePath = value ?? string.Empty; this.RaisePropertyChanged("ImportFilePath"); }
        }

        /// <summary>Gets or sets a value indicating whether the symbols are saved to a file before an import.</summary>
        public bool ImportBackup { get; set; }

        /// <summary>Gets or sets how an import joins the symbols.</summary>
        public SymbolImportMode ImportMode { get; set; }

        /// <summary>Gets or sets a value indicating whether an import replaces all the symbols (the full mode).</summary>
        public bool IsFullImportMode
        {
            get { return this.ImportMode == SymbolImportMode.Full; }
            set { this.ImportMode = value ? SymbolImportMode.Full : SymbolImportMode.Delta; }
        }

        /// <summary>Gets or sets the folder to export to.</summary>
        public string ExportDirectory
        {
            get { return this._exportDirectory; }
            set { this._exportDirectory = value ?? string.Empty; this.RaisePropertyChanged("ExportDirectory"); }
        }

        /// <summary>Gets or sets the name of the exported file, without extension.</summary>
        public string ExportFileName
        {
            get { return this._exportFileName; }
            set { this._exportFileName = value ?? string.Empty; this.RaisePropertyChanged("ExportFileName"); }
        }

        /// <summary>Gets or sets a value indicating whether the export writes the column names.</summary>
        public bool ExportHeaders { get; set; }

        /// <summary>Gets or sets a value indicating whether the export writes the comments.</summary>
        public bool ExportComments { get; set; }

        /// <summary>Gets the messages of the last import.</summary>
        public List<ReportMessage> LastReport { get; private set; }

        private static SoftwareConfiguration Program
        {
            get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration; }
        }

        private char SeparatorChar
        {
            get { return this.Separator == "Tab" ? '\t' : this.Separator[0]; }
        }

        /// <summary>
        /// Lists the project's symbols and the objects of the program that have none, by address.
        /// </summary>
        public void UpdateSymbolsList()
        {
            var symbols = Program.Symbols.ToList();
            var used = RungLocation.AllRungs(Program)
                .SelectMany(r => AddressInCode.Matches(r.Rung.IlCode ?? string.Empty).Cast<Match>())
                .Select(m => PlcAddress.Parse(m.Value)).Where(a => a != null).Select(a => a.ToString()).Distinct()
                .Where(a => symbols.All(s => s.Address != a));
            this.SymbolListItemViewModels.Clear();
            this.SelectedSymbolItemsViewModels.Clear();
            foreach (var symbol in symbols.Concat(used.Select(a => new SymbolEntity { Address = a })).OrderBy(s => s.Address, StringComparer.Ordinal))
            {
                this.SymbolListItemViewModels.Add(new SymbolListItemViewModel(symbol));
            }
        }

        #region Edition

        public bool ApplyAllCommandCanExecute()
        {
            return this.SymbolListItemViewModels.Any(i => i.IsModified);
        }

        /// <summary>
        /// Applies the edited symbols and comments, in the list order; a symbol not valid or already
        /// given to another object (applied before) is reported and stays pending.
        /// </summary>
        public void ApplyAllCommandExecute()
        {
            var report = new List<ReportMessage>();
            foreach (var item in this.SymbolListItemViewModels.Where(i => i.IsModified).ToList())
            {
                var error = item.Symbol.Length == 0 ? null : SymbolFile.CheckSymbol(item.Symbol);
                if (error == null && item.Symbol.Length > 0 && this.SymbolListItemViewModels.Any(o => o != item
                    && string.Equals(o.BaseObject.Symbol, item.Symbol, StringComparison.OrdinalIgnoreCase)))
                {
                    error = string.Format("The symbol '{0}' is already used.", item.Symbol);
                }

                if (error != null)
                {
                    report.Add(new ReportMessage { Level = DeviceMessageLevel.Error, Message = item.BaseObject.Address + ": " + error });
                    continue;
                }

                item.BaseObject.Symbol = item.Symbol;
                item.BaseObject.Comment = item.Comment;
                var inProject = Program.Symbols.Contains(item.BaseObject);
                if (item.Symbol.Length == 0 && item.Comment.Length == 0 && inProject)
                {
                    Program.Symbols.Remove(item.BaseObject);
                }
                else if (!inProject && (item.Symbol.Length > 0 || item.Comment.Length > 0))
                {
                    Program.Symbols.Add(item.BaseObject);
                }
            }

            if (report.Count > 0 && this.AttachedView != null)
            {
                this.AttachedView.ShowReportMessages(report, "Symbols");
            }
        }

        public bool CancelAllCommandCanExecute()
        {
            return this.ApplyAllCommandCanExecute();
        }

        /// <summary>Gives back the project's symbols and comments to the edited objects.</summary>
        public void CancelAllCommandExecute()
        {
            foreach (var item in this.SymbolListItemViewModels.Where(i => i.IsModified))
            {
                item.Symbol = item.BaseObject.Symbol;
                item.Comment = item.BaseObject.Comment;
            }
        }

        public bool DissociateSymbolCommandCanExecute()
        {
            return this.SelectedSymbolItemsViewModels.Any(i => i.Symbol.Length > 0);
        }

        /// <summary>Takes the symbol off the selected objects (applied with the other edits).</summary>
        public void DissociateSymbolCommandExecute()
        {
            foreach (var item in this.SelectedSymbolItemsViewModels)
            {
                item.Symbol = string.Empty;
            }
        }

        public bool AddCustomSymbolCommandCanExecute()
        {
            return PlcAddress.Parse(this.NewAddress) != null && this.NewSymbol.Length > 0;
        }

        /// <summary>Gives the typed symbol and comment to the typed address (applied with the other edits).</summary>
        public void AddCustomSymbolCommandExecute()
        {
            var address = PlcAddress.Parse(this.NewAddress).ToString();
            var item = this.SymbolListItemViewModels.FirstOrDefault(i => i.BaseObject.Address == address);
            if (item == null)
            {
                item = new SymbolListItemViewModel(new SymbolEntity { Address = address });
                this.SymbolListItemViewModels.Add(item);
            }

            item.Symbol = this.NewSymbol.Trim();
            item.Comment = this.NewComment;
            this.SelectedSymbolItemViewModel = item;
            this.NewAddress = this.NewSymbol = this.NewComment = string.Empty;
        }

        #endregion

        #region Search

        public bool SearchAddressCommandCanExecute()
        {
            return PlcAddress.Parse(this.SearchText) != null;
        }

        /// <summary>Shows the object of the typed address.</summary>
        public void SearchAddressCommandExecute()
        {
            var address = PlcAddress.Parse(this.SearchText).ToString();
            this.Show(this.SymbolListItemViewModels.FirstOrDefault(i => i.BaseObject.Address == address));
        }

        public bool SearchSymbolCommandCanExecute()
        {
            return this.SearchText.Trim().Length > 0;
        }

        /// <summary>Shows the object of the typed symbol.</summary>
        public void SearchSymbolCommandExecute()
        {
            this.Show(this.SymbolListItemViewModels.FirstOrDefault(i => string.Equals(i.Symbol, this.SearchText.Trim(), StringComparison.OrdinalIgnoreCase)));
        }

        public bool ShowCrossRefFromGridsCommandCanExecute()
        {
            return this.SearchText.Trim().Length > 0 || this.SelectedSymbolItemViewModel != null;
        }

        /// <summary>Asks the cross references of the searched text, or of the object shown.</summary>
        public void ShowCrossRefFromGridsCommandExecute()
        {
            var handler = this.CrossReferencesRequested;
            if (handler != null)
            {
                var element = this.SearchText.Trim().Length > 0 ? this.SearchText.Trim() : this.SelectedSymbolItemViewModel.BaseObject.Address;
                handler(this, new CrossReferencesRequestEventArgs(element));
            }
        }

        private void Show(SymbolListItemViewModel item)
        {
            this.SelectedSymbolItemViewModel = item;
            if (item != null && this.AttachedView != null)
            {
                this.AttachedView.BringItemIntoView(item);
            }
        }

        #endregion

        #region Import and export

        public bool ShowImportSymbolsCommandCanExecute()
        {
            return !SoMachineBasicContext.Instance.CurrentProject.IsPasswordLocked;
        }

        public void ShowImportSymbolsCommandExecute()
        {
            this.AttachedView.ShowImportSymbols();
        }

        public bool ShowExportSymbolsCommandCanExecute()
        {
            return Program.Symbols.Count > 0;
        }

        public void ShowExportSymbolsCommandExecute()
        {
            this.AttachedView.ShowExportSymbols();
        }

        public bool CloseCommandCanExecute()
        {
            return this.AttachedView != null;
        }

        public void CloseCommandExecute()
        {
            this.AttachedView.CloseCsvView();
        }

        public bool ChooseExportDirectoryCommandCanExecute()
        {
            return this.AttachedView != null;
        }

        public void ChooseExportDirectoryCommandExecute()
        {
            this.ExportDirectory = this.AttachedView.GetDirectoryPath() ?? this.ExportDirectory;
        }

        public bool ChooseImportFilePathCommandCanExecute()
        {
            return this.AttachedView != null;
        }

        public void ChooseImportFilePathCommandExecute()
        {
            this.ImportFilePath = this.AttachedView.GetFilePath() ?? this.ImportFilePath;
        }

        public bool ExportCommandCanExecute()
        {
            return Directory.Exists(this.ExportDirectory) && this.ExportFileName.Trim().Length > 0;
        }

        /// <summary>Writes the project's symbols to the chosen file (.csv).</summary>
        public void ExportCommandExecute()
        {
            var path = Path.Combine(this.ExportDirectory, this.ExportFileName.Trim() + ".csv");
            File.WriteAllLines(path, SymbolFile.Write(Program.Symbols, this.SeparatorChar, this.ExportHeaders, this.ExportComments), this.Codepage);
            if (this.AttachedView != null)
            {
                this.AttachedView.CloseCsvView();
            }
        }

        public bool ImportCommandCanExecute()
        {
            return File.Exists(this.ImportFilePath);
        }

        /// <summary>
        /// Reads the chosen file and joins its symbols to the project's (the import mode); its
        /// malformed lines are reported.
        /// </summary>
        public void ImportCommandExecute()
        {
            if (this.ImportBackup)
            {
                var backup = Path.Combine(Path.GetDirectoryName(this.ImportFilePath), Path.GetFileNameWithoutExtension(this.ImportFilePath) + "_backup.csv");
                File.WriteAllLines(backup, SymbolFile.Write(Program.Symbols, this.SeparatorChar, true, true));
            }

            this.LastReport = new List<ReportMessage>();
            var imported = SymbolFile.Parse(File.ReadAllLines(this.ImportFilePath), this.SeparatorChar, this.LastReport);
            ImportSymbols(Program, imported, this.ImportMode, this.LastReport);
            this.UpdateSymbolsList();
            if (this.AttachedView != null)
            {
                this.AttachedView.CloseCsvView();
                if (this.LastReport.Count > 0)
                {
                    this.AttachedView.ShowReportMessages(this.LastReport, "Symbols import", true);
                }
            }
        }

        public bool ReportCommandCanExecute()
        {
            return this.LastReport.Count > 0 && this.AttachedView != null;
        }

        /// <summary>Saves the messages of the last import to a text file.</summary>
        public void ReportCommandExecute()
        {
            var path = this.AttachedView.SaveToFilePath();
            if (path == null)
            {
                return;
            }

            using (var writer = new TxtFileWriter(path, Encoding.UTF8, true))
            {
                foreach (var message in this.LastReport)
                {
                    writer.WriteLine(message.Level + "\t" + message.Message);
                }
            }
        }

        /// <summary>
        /// Joins imported symbols to the program's: in full mode they take the place of all; in
        /// delta mode they replace the symbol of their address and are added otherwise. A symbol
        /// another address of the project keeps is reported and left out.
        /// </summary>
        public static void ImportSymbols(SoftwareConfiguration program, IEnumerable<SymbolEntity> imported, SymbolImportMode mode, List<ReportMessage> report)
        {
            if (mode == SymbolImportMode.Full)
            {
                program.Symbols.Clear();
            }

            foreach (var symbol in imported)
            {
                if (program.Symbols.Any(s => s.Address != symbol.Address && string.Equals(s.Symbol, symbol.Symbol, StringComparison.OrdinalIgnoreCase)))
                {
                    report.Add(new ReportMessage { Level = DeviceMessageLevel.Warning, Message = string.Format("The symbol '{0}' is already used; {1} keeps its symbol.", symbol.Symbol, symbol.Address) });
                    continue;
                }

                var existing = program.Symbols.FirstOrDefault(s => s.Address == symbol.Address);
                if (existing != null)
                {
                    existing.Symbol = symbol.Symbol;
                    existing.Comment = symbol.Comment;
                }
                else
                {
                    program.Symbols.Add(symbol);
                }
            }
        }

        #endregion
    }
}
