using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// Searches the program for an object, by its address or its symbol, in the instructions and
    /// the rung comments (the search options), and replaces it by another object in every result or
    /// in the selected ones (the replace options): in a ladder rung, in its elements' operands. Through
    /// the program workspace, each rung changed is recorded for undo and a result opens its rung.
    /// </summary>
    public class CrossReferencesController : BaseController<ICrossReferencesView>
    {
        private string _searchText = string.Empty;
        private string _replaceText = string.Empty;
        private SearchOptions _searchOptions = SearchOptions.Program | SearchOptions.Comments;
        private ReplaceOptions _replaceOption = ReplaceOptions.All;
        private bool _showSymbols;

        public CrossReferencesController()
        {
            this.SearchResults = new ObservableCollection<SearchResultViewModel>();
            this.SelectedSearchResults = new ObservableCollection<SearchResultViewModel>();
        }

        /// <summary>Gets or sets the address or symbol searched.</summary>
        public string SearchText
        {
            get { return this._searchText; }
            set { this._searchText = value; this.RaisePropertyChanged("SearchText"); }
        }

        /// <summary>Gets or sets the address or symbol that replaces the searched one.</summary>
        public string ReplaceText
        {
            get { return this._replaceText; }
            set { this._replaceText = value; this.RaisePropertyChanged("ReplaceText"); }
        }

        /// <summary>Gets or sets where to search.</summary>
        public SearchOptions SearchOptions
        {
            get { return this._searchOptions; }
            set { this._searchOptions = value; this.RaisePropertyChanged("SearchOptions"); }
        }

        /// <summary>Gets or sets what a replacement changes.</summary>
        public ReplaceOptions ReplaceOption
        {
            get { return this._replaceOption; }
            set { this._replaceOption = value; this.RaisePropertyChanged("ReplaceOption"); }
        }

        /// <summary>Gets or sets a value indicating whether the results show the symbols.</summary>
        public bool ShowSymbols
        {
            get { return this._showSymbols; }
            set { this._showSymbols = value; this.RaisePropertyChanged("ShowSymbols"); }
        }

        /// <summary>Gets the results of the last search.</summary>
        public ObservableCollection<SearchResultViewModel> SearchResults { get; private set; }

        /// <summary>Gets the selected results.</summary>
        public ObservableCollection<SearchResultViewModel> SelectedSearchResults { get; private set; }

        /// <summary>Gets or sets the program workspace whose rungs a replacement edits and a result opens.</summary>
        public ProgramWorkspaceController ProgramWorkspaceController { get; set; }

        private static SoftwareConfiguration Program
        {
            get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration; }
        }

        /// <summary>
        /// Searches the references of an element and shows them.
        /// </summary>
        public void SearchReferences(string elementToSearch)
        {
            this.SearchText = elementToSearch;
            this.SearchCommandExecute();
        }

        public bool SearchCommandCanExecute()
        {
            return !string.IsNullOrWhiteSpace(this.SearchText) && this.SearchOptions != SearchOptions.None;
        }

        /// <summary>
        /// Searches the program for the object typed; an unknown symbol is told to the user.
        /// </summary>
        public void SearchCommandExecute()
        {
            this.SearchResults.Clear();
            this.SelectedSearchResults.Clear();
            var target = ResolveObject(Program, this.SearchText);
            if (target == null)
            {
                if (this.AttachedView != null)
                {
                    this.AttachedView.NotifyIncorrectSymbol(this.SearchText);
                }

                return;
            }

            foreach (var result in Search(Program, target.Item1, target.Item2, this.SearchOptions))
            {
                this.SearchResults.Add(result);
            }
        }

        public bool ReplaceCommandCanExecute()
        {
            return !string.IsNullOrWhiteSpace(this.ReplaceText) && this.SearchResults.Count > 0
                && (this.ReplaceOption == ReplaceOptions.All || this.SelectedSearchResults.Count > 0);
        }

        /// <summary>
        /// Replaces the searched object by the one typed, in the results the replace option names, then searches again.
        /// </summary>
        public void ReplaceCommandExecute()
        {
            var replacement = ResolveObject(Program, this.ReplaceText);
            var target = ResolveObject(Program, this.SearchText);
            if (replacement == null || target == null)
            {
                if (this.AttachedView != null)
                {
                    this.AttachedView.NotifyIncorrectSymbol(replacement == null ? this.ReplaceText : this.SearchText);
                }

                return;
            }

            var results = this.ReplaceOption == ReplaceOptions.All ? this.SearchResults.ToList() : this.SelectedSearchResults.ToList();
            var workspace = this.ProgramWorkspaceController;
            Replace(results, target.Item1, target.Item2, this.ReplaceText.Trim(), workspace == null ? null : new Func<Guid, RungController>(workspace.FindRungController));
            this.SearchCommandExecute();
        }

        /// <summary>
        /// Opens the rung of a result in the editor: its POU, then the rung, selected.
        /// </summary>
        public void OpenResult(SearchResultViewModel result)
        {
            var pou = this.ProgramWorkspaceController == null || result == null ? null : this.ProgramWorkspaceController.GetPouController(result.Location.RungOwner);
            if (pou != null)
            {
                this.ProgramWorkspaceController.SelectedPouController = pou;
                pou.SelectedRung = pou.GetRungController(result.Location.Rung.Id);
            }
        }

        /// <summary>
        /// Finds the address and the symbol of a text: an address (and its symbol, if any) or a
        /// symbol of the project (and its address); null when it is neither.
        /// </summary>
        public static Tuple<string, string> ResolveObject(SoftwareConfiguration program, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            text = text.Trim();
            var address = PlcAddress.Parse(text);
            if (address != null)
            {
                var symbol = program.Symbols.FirstOrDefault(s => string.Equals(s.Address, address.ToString(), StringComparison.OrdinalIgnoreCase));
                return Tuple.Create(address.ToString(), symbol != null ? symbol.Symbol : string.Empty);
            }

            var bySymbol = program.Symbols.FirstOrDefault(s => string.Equals(s.Symbol, text, StringComparison.OrdinalIgnoreCase));
            return bySymbol != null ? Tuple.Create(bySymbol.Address, bySymbol.Symbol) : null;
        }

        /// <summary>
        /// Lists the instruction lines, the ladder elements not written in them and the rung comments
        /// that name an object (by its address or its symbol).
        /// </summary>
        public static IEnumerable<SearchResultViewModel> Search(SoftwareConfiguration program, string address, string symbol, SearchOptions options)
        {
            var pattern = ObjectPattern(address, symbol);
            foreach (var location in RungLocation.AllRungs(program))
            {
                if ((options & SearchOptions.Program) == SearchOptions.Program)
                {
                    var lines = (location.Rung.IlCode ?? string.Empty).Split('\n');
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (pattern.IsMatch(lines[i]))
                        {
                            yield return new SearchResultViewModel { Location = location, FoundIn = SearchOptions.Program, Line = i + 1, Text = lines[i].Trim(), BaseObjectAddress = address, Symbol = symbol };
                        }
                    }

                    // The ladder elements the instruction list does not write (not joined) are searched too.
                    var unwritten = location.Rung.Language == LanguageType.Ladder ? LadderIlConverter.Unwritten(location.Rung.LadderEntities) : new List<LadderEntity>();
                    foreach (var element in unwritten.Where(e => pattern.IsMatch(e.Address ?? string.Empty)))
                    {
                        yield return new SearchResultViewModel { Location = location, FoundIn = SearchOptions.Program, Line = 0, Text = LadderIlConverter.Describe(element), BaseObjectAddress = address, Symbol = symbol };
                    }
                }

                if ((options & SearchOptions.Comments) == SearchOptions.Comments && pattern.IsMatch(location.Rung.Comment ?? string.Empty))
                {
                    yield return new SearchResultViewModel { Location = location, FoundIn = SearchOptions.Comments, Line = 0, Text = location.Rung.Comment, BaseObjectAddress = address, Symbol = symbol };
                }
            }
        }

        /// <summary>
        /// Replaces an object (its address and its symbol) by another in the lines and comments of the
        /// results; a ladder rung's elements take the new operand (every one of the rung, once). Through
        /// the rung controllers found, each change is one of the rung, recorded for undo.
        /// </summary>
        public static void Replace(IEnumerable<SearchResultViewModel> results, string address, string symbol, string replacement, Func<Guid, RungController> findRung = null)
        {
            var pattern = ObjectPattern(address, symbol);
            var laddersDone = new HashSet<RungEntity>();
            foreach (var result in results)
            {
                var rung = result.Location.Rung;
                var controller = findRung == null ? null : findRung(rung.Id);
                if (result.FoundIn == SearchOptions.Comments)
                {
                    var comment = pattern.Replace(rung.Comment, replacement);
                    if (controller != null)
                    {
                        controller.Comment = comment;
                    }
                    else
                    {
                        rung.Comment = comment;
                    }

                    continue;
                }

                if (rung.Language == LanguageType.Ladder && rung.LadderEntities.Count > 0)
                {
                    if (laddersDone.Add(rung))
                    {
                        Action change = () =>
                        {
                            foreach (var element in rung.LadderEntities.Where(e => !string.IsNullOrEmpty(e.Address)))
                            {
                                element.Address = pattern.Replace(element.Address, replacement);
                            }
                        };
                        if (controller != null)
                        {
                            controller.EditLadder(change);
                        }
                        else
                        {
                            change();
                            rung.IlCode = string.Join("\n", LadderIlConverter.ToIl(rung.LadderEntities));
                        }
                    }

                    continue;
                }

                var lines = rung.IlCode.Split('\n');
                if (result.Line >= 1 && result.Line <= lines.Length)
                {
                    var line = pattern.Replace(lines[result.Line - 1], replacement);
                    if (controller != null)
                    {
                        controller.SetInstructionLine(lines.Take(result.Line - 1).Count(l => l.Trim().Length > 0), line.TrimEnd('\r'));
                        continue;
                    }

                    lines[result.Line - 1] = line;
                    rung.IlCode = string.Join("\n", lines);
                }
            }
        }

        private static Regex ObjectPattern(string address, string symbol)
        {
            var names = new List<string> { Regex.Escape(address) };
            if (!string.IsNullOrEmpty(symbol))
            {
                names.Add(Regex.Escape(symbol));
            }

            return new Regex(@"(?<![A-Za-z0-9_%])(" + string.Join("|", names) + @")(?![A-Za-z0-9_.])", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }
    }
}
