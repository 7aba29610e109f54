using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// What the rung view asks of its rung: the commands of the IL lines (copy, cut, paste, delete,
    /// new line, by the rules of <c>RungController.Editing.cs</c>), its height, the objects of its lines
    /// shown that the monitoring reads, the label renumbering and the ladder's fit to a column count.
    /// </summary>
    public partial class RungController
    {
        private readonly List<string> _monitoredDescriptors = new List<string>();
        private ICommand _copyCommand;
        private ICommand _cutCommand;
        private ICommand _pasteCommand;
        private ICommand _deleteInstructionsCommand;
        private ICommand _insertNewLineCommand;
        private bool _isLabelRenumbered;
        private bool _canConvert;

        /// <summary>
        /// Gets the command that copies the selected IL lines.
        /// </summary>
        public ICommand CopyCommand
        {
            get { return this._copyCommand ?? (this._copyCommand = new DelegateCommand(() => this.CopyInstructions(), () => this.CanEditRung && this.SelectedInstructions.Count > 0)); }
        }

        /// <summary>
        /// Gets the command that cuts the selected IL lines.
        /// </summary>
        public ICommand CutCommand
        {
            get { return this._cutCommand ?? (this._cutCommand = new DelegateCommand(() => this.CutInstructions(), this.CanChangeSelectedLines)); }
        }

        /// <summary>
        /// Gets the command that pastes the IL lines of the clipboard (above or below the line marked for it).
        /// </summary>
        public ICommand PasteCommand
        {
            get { return this._pasteCommand ?? (this._pasteCommand = new DelegateCommand(() => this.PasteInstructions(), () => this.CanEditIl && ClipboardHelper<object>.GetClipboardData() is string[])); }
        }

        /// <summary>
        /// Gets the command that deletes the selected IL lines.
        /// </summary>
        public ICommand DeleteInstructionsCommand
        {
            get { return this._deleteInstructionsCommand ?? (this._deleteInstructionsCommand = new DelegateCommand(() => this.DeleteInstructionLines(this.SelectedInstructions.Select(l => l.Index).ToList()), this.CanChangeSelectedLines)); }
        }

        /// <summary>
        /// Gets the command that opens an empty IL line for typing, below the last selected line (else at the end).
        /// </summary>
        public ICommand InsertNewLineCommand
        {
            get { return this._insertNewLineCommand ?? (this._insertNewLineCommand = new DelegateCommand(this.OpenNewLine, () => this.CanEditIl)); }
        }

        /// <summary>
        /// Gets the height of the rung in the editor, in pixels: its header, then its ladder rows or its IL lines shown.
        /// </summary>
        public double RungHeight
        {
            get
            {
                return RungSettings.RungHeaderSize + (this.IsLadderSelected
                    ? this.DisplayedRowsCount * RungSettings.LadderCellHeight
                    : this.DisplayedLinesCount * ILEditorSettings.InstructionLineHeight);
            }
        }

        /// <summary>
        /// Gets the objects of the IL lines shown that the monitoring reads.
        /// </summary>
        public ReadOnlyCollection<string> MonitoredDescriptors
        {
            get { return this._monitoredDescriptors.AsReadOnly(); }
        }

        /// <summary>
        /// Gets or sets whether the rung's label is being typed.
        /// </summary>
        public bool IsLabelRenumbered
        {
            get { return this._isLabelRenumbered; }
            set
            {
                this._isLabelRenumbered = value;
                this.RaisePropertyChanged("IsLabelRenumbered");
            }
        }

        /// <summary>
        /// Gets or sets whether the language chosen next in the rung's language box converts the rung
        /// (set only around a change of language asked by the editor).
        /// </summary>
        public bool CanConvert
        {
            get { return this._canConvert; }
            set
            {
                this._canConvert = value;
                this.RaisePropertyChanged("CanConvert");
            }
        }

        private bool CanEditIl
        {
            get { return !this.IsLadderSelected && (this.PouController == null ? this.CanEditRung : this.PouController.CanEdit); }
        }

        /// <summary>
        /// Has the monitoring read the objects (addresses, or symbols of addresses) of the IL lines
        /// shown, from a line number; the objects of the lines shown before are let go.
        /// </summary>
        public void UpdateMonitoredDescriptors(int firstSerialNumber, int count)
        {
            var symbols = SoMachineBasicContext.Instance.CurrentProject == null ? new List<SymbolEntity>() : SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.Symbols.ToList();
            var descriptors = new List<string>();
            foreach (var line in this.InstructionLines.Where(l => l.SerialNumber >= firstSerialNumber && l.SerialNumber < firstSerialNumber + count && !l.IsComment))
            {
                var operand = line.Line.Operand.Trim();
                var symbol = symbols.FirstOrDefault(s => string.Equals(s.Symbol, operand, StringComparison.OrdinalIgnoreCase));
                var address = PlcAddress.Parse(symbol != null ? symbol.Address : operand);
                if (address != null && !descriptors.Contains(address.ToString()))
                {
                    descriptors.Add(address.ToString());
                }
            }

            this.StopMonitoring();
            this._monitoredDescriptors.AddRange(descriptors);
            WatchListHelper.Instance.DynamicallyAddAnytimeObjects(descriptors);
        }

        /// <summary>
        /// Lets go the objects of the rung that the monitoring reads.
        /// </summary>
        public void StopMonitoring()
        {
            WatchListHelper.Instance.DynamicallyRemoveAnytimeObjects(this._monitoredDescriptors);
            this._monitoredDescriptors.Clear();
        }

        /// <summary>
        /// Tells whether the ladder of a rung fits in a number of columns: outputs in the last
        /// columns, other elements before them and out of the last column (links there go).
        /// </summary>
        public static bool FitsColumnCount(IEnumerable<LadderEntity> entities, int count)
        {
            var list = entities.ToList();
            var outputs = list.Where(e => LadderIlConverter.IsOutput(e.ElementType)).ToList();
            return outputs.All(o => o.Width < count) && list.Where(e => !LadderIlConverter.IsOutput(e.ElementType) && !IsPlainLink(e)).All(e => !Overflows(e, outputs, count));
        }

        /// <summary>
        /// Fits the ladder of a rung to a number of columns (see <see cref="FitsColumnCount"/>): the
        /// outputs move to the last columns, a horizontal link keeps them joined to the cells on their
        /// left, links past the columns go.
        /// </summary>
        public static void FitColumnCount(ICollection<LadderEntity> entities, int count)
        {
            var outputs = entities.Where(e => LadderIlConverter.IsOutput(e.ElementType)).ToList();
            foreach (var link in entities.Where(e => IsPlainLink(e) && Overflows(e, outputs, count)).ToList())
            {
                entities.Remove(link);
            }

            foreach (var output in outputs)
            {
                var joined = entities.Any(e => e.Row == output.Row && e.Column + e.Width == output.Column);
                var column = output.Column;
                output.Column = count - output.Width;
                for (var gap = column; joined && gap < output.Column; gap++)
                {
                    entities.Add(new LadderEntity { ElementType = ProgramElementTypes.HorizontalLink, Row = output.Row, Column = gap, Connections = Connections.Horizontal });
                }
            }
        }

        /// <summary>
        /// Shows the ladder again after a change of the column count.
        /// </summary>
        internal void OnColumnCountChanged()
        {
            this.Refresh();
            this.RaisePropertyChanged("ColumnCount");
        }

        private static bool IsPlainLink(LadderEntity entity)
        {
            return entity.ElementType == ProgramElementTypes.HorizontalLink && (entity.Connections & Connections.Vertical) == 0;
        }

        private static bool Overflows(LadderEntity entity, IEnumerable<LadderEntity> outputs, int count)
        {
            return entity.Column + entity.Width > count - 1
                || outputs.Any(o => o.Row < entity.Row + entity.Height && entity.Row < o.Row + o.Height && entity.Column + entity.Width > count - o.Width);
        }

        private bool CanChangeSelectedLines()
        {
            return this.CanEditIl && this.SelectedInstructions.Count > 0 && !this.InstructionLines.Any(l => l.IsEditing || l.IsEditingComment);
        }

        private void OpenNewLine()
        {
            // The rung typed in is the selected one, whose lines the editor's keys reach.
            if (this.PouController != null && this.PouController.SelectedRung != this)
            {
                this.PouController.SelectedRung = this;
            }

            // A line still typed is committed by its view as its edit ends, which lists the lines again.
            foreach (var line in this.InstructionLines.ToList())
            {
                line.IsEditing = false;
                line.IsEditingComment = false;
            }

            var below = this.SelectedInstructions.LastOrDefault() ?? this.InstructionLines.LastOrDefault();
            var empty = new InstructionLineViewModel(below == null ? 0 : below.Index + 1, string.Empty) { ParentRung = this };
            this.InstructionLines.Insert(below == null ? this.InstructionLines.Count : this.InstructionLines.IndexOf(below) + 1, empty);
            empty.IsEditing = true;
        }
    }

    /// <summary>
    /// Finds a language of <see cref="RungController.Languages"/> by its name.
    /// </summary>
    public static class RungLanguages
    {
        /// <summary>
        /// Gets the position of the language of a name (LD or Ladder, IL), -1 for none.
        /// </summary>
        public static int IndexOf(this LanguageType[] languages, string name)
        {
            LanguageType language;
            return Enum.TryParse(name, true, out language) ? Array.IndexOf(languages, language) : -1;
        }
    }
}
