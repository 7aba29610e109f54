using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL
{
    /// <summary>
    /// A line of a rung's instruction list as the IL editor shows it.
    /// </summary>
    public class InstructionLineViewModel : INotifyPropertyChanged
    {
        private bool _isEditing;
        private bool _isEditingComment;
        private bool _isSelected;

        public InstructionLineViewModel(int index, string text)
        {
            this.Index = index;
            this.Text = text;
            this.Line = IlLine.Parse(text);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the controller of the line's rung.
        /// </summary>
        public RungController ParentRung { get; set; }

        /// <summary>
        /// Gets the position of the line in the rung, from 0.
        /// </summary>
        public int Index { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// Gets the number of the line in the rung, from 0 (the IL editor's row).
        /// </summary>
        public int SerialNumber
        {
            get { return this.Index; }
        }

        /// <summary>
        /// Gets the instruction of the line, without its comment (a line holding only a comment, its text:
        /// empty only for a line opened empty).
        /// </summary>
        public string InstText
        {
            get { return this.IsComment ? this.Text : (this.Line.Label != null ? this.Line.Label + ": " : string.Empty) + (this.Line.Operator + " " + this.Line.Operand).Trim(); }
        }

        /// <summary>
        /// Gets or sets whether lines pasted go above this line.
        /// </summary>
        public bool InsertAbove { get; set; }

        /// <summary>
        /// Gets or sets whether lines pasted go below this line.
        /// </summary>
        public bool InsertBelow { get; set; }

        public bool IsEditingComment
        {
            get { return this._isEditingComment; }
            set
            {
                this._isEditingComment = value;
                this.RaisePropertyChanged("IsEditingComment");
            }
        }

        public IlLine Line { get; private set; }

        /// <summary>
        /// Gets the line with '!' between its operator and its operand, as the line view colours it;
        /// sets the line typed (its comment kept): the rung keeps it, or reports it and keeps the old one.
        /// A line opened empty is inserted in the rung.
        /// </summary>
        public string SourceIL
        {
            get { return this.IsComment ? this.Text : this.Line.ToSourceIl(); }
            set
            {
                var text = (value ?? string.Empty).Replace("!", string.Empty);
                if (!this.IsComment && this.Line.Comment != null)
                {
                    text += " (*" + this.Line.Comment + "*)";
                }

                if (this.Text.Length == 0)
                {
                    this.ParentRung.InsertNewLine(this.Index, text);
                }
                else
                {
                    this.ParentRung.SetInstructionLine(this.Index, text);
                }
            }
        }

        /// <summary>
        /// Gets the line as <see cref="SourceIL"/> shows it, without the '!' separators.
        /// </summary>
        public string SourceWithoutSeparators
        {
            get { return this.IsComment ? this.Text : this.SourceIL.Replace("!", string.Empty); }
        }

        /// <summary>
        /// Gets whether the line holds only a comment.
        /// </summary>
        public bool IsComment
        {
            get { return this.Line.Comment != null && this.Line.Operator.Length == 0 && this.Line.Operand.Length == 0 && this.Line.Label == null; }
        }

        public bool IsEditing
        {
            get { return this._isEditing; }
            set
            {
                this._isEditing = value;
                this.RaisePropertyChanged("IsEditing");
            }
        }

        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                this._isSelected = value;
                this.RaisePropertyChanged("IsSelected");
            }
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
