using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// An element of a rung as the ladder editor shows it: its entity, its kind and its operand,
    /// which is checked before it is kept.
    /// </summary>
    public class LadderElementViewModel : INotifyPropertyChanged
    {
        private bool _isSelected;
        private string _addressError;
        private bool _isFloating;
        private int _editionIndex;

        public LadderElementViewModel(LadderEntity entity, RungController parentRung)
        {
            this.Entity = entity;
            this.ParentRung = parentRung;
            this.Entity.PropertyChanged += (s, e) => this.RaisePropertyChanged(e.PropertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public LadderEntity Entity { get; private set; }

        /// <summary>
        /// Gets or sets the footnote the report prints under the ladder for this element, if any.
        /// </summary>
        public string ReportFootnote { get; set; }

        /// <summary>
        /// Gets the controller of the rung of the element.
        /// </summary>
        public RungController ParentRung { get; private set; }

        public ProgramElementTypes ElementType
        {
            get { return this.Entity.ElementType; }
        }

        public int Row
        {
            get { return this.Entity.Row; }
            set { this.Entity.Row = value; }
        }

        public int Column
        {
            get { return this.Entity.Column; }
            set { this.Entity.Column = value; }
        }

        public int Width
        {
            get { return this.Entity.Width; }
        }

        public int Height
        {
            get { return this.Entity.Height; }
        }

        /// <summary>
        /// Gets or sets the connections of the element; set directly while the element floats, through
        /// the rung's rules once placed.
        /// </summary>
        public Connections Connections
        {
            get { return this.Entity.Connections; }
            set { this.Entity.Connections = value; }
        }

        /// <summary>
        /// Gets or sets whether the element follows the selection instead of being placed in its cell.
        /// </summary>
        public bool IsFloating
        {
            get { return this._isFloating; }
            set
            {
                this._isFloating = value;
                this.RaisePropertyChanged("IsFloating");
            }
        }

        /// <summary>
        /// Gets or sets whether the element has been placed in the rung (a floating element that is not
        /// validated is being added, one that is is being moved).
        /// </summary>
        public bool IsValidated { get; set; }

        /// <summary>
        /// Gets or sets the cell the element had before it floated (row -1 for a new element).
        /// </summary>
        public LadderCell BackupPosition { get; set; }

        /// <summary>
        /// Gets the connections stored before an edit, given back when the edit is cancelled.
        /// </summary>
        public Connections InitialConnection { get; private set; }

        /// <summary>
        /// Gets the connections the floating element carries wherever it goes (its cell may take fewer).
        /// </summary>
        public Connections TemporaryConnection { get; private set; }

        /// <summary>
        /// Gets or sets the field of the element being typed: 1 the operand, 2 and 3 the inputs and
        /// outputs of a block; -1 or 0 none. Going past the last field comes back to the first.
        /// </summary>
        public int EditionIndex
        {
            get { return this._editionIndex; }
            set
            {
                var fields = this.IsFunctionBlock ? 3 : (this.IsEmpty || this.IsConnector ? 0 : 1);
                this._editionIndex = value < 0 || fields == 0 ? -1 : (value > fields ? 1 : value);
                this.RaisePropertyChanged("EditionIndex");
            }
        }

        /// <summary>
        /// Stores the connections, given back when the edit is cancelled.
        /// </summary>
        public void StoreInitialConnection()
        {
            this.InitialConnection = this.Connections;
        }

        /// <summary>
        /// Stores the connections the floating element carries.
        /// </summary>
        public void StoreTemporaryConnection()
        {
            this.TemporaryConnection = this.Connections;
        }

        /// <summary>
        /// Gets or sets the operand; an operand that the element can't take is reported
        /// (<see cref="AddressError"/>) and not kept.
        /// </summary>
        public string Address
        {
            get { return this.Entity.Address; }
            set
            {
                var error = OperandValidator.CheckLadderOperand(this.ElementType, value);
                this.AddressError = error;
                if (error != null)
                {
                    if (this.ParentRung != null)
                    {
                        this.ParentRung.Report(error);
                    }

                    this.RaisePropertyChanged("Address");
                    return;
                }

                if (this.ParentRung != null)
                {
                    this.ParentRung.EditLadder(() => this.Entity.Address = value.Trim());
                }
                else
                {
                    this.Entity.Address = value.Trim();
                }
            }
        }

        /// <summary>
        /// Gets the error of the last operand refused, or null.
        /// </summary>
        public string AddressError
        {
            get { return this._addressError; }
            private set
            {
                this._addressError = value;
                this.RaisePropertyChanged("AddressError");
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

        /// <summary>
        /// Gets whether the element is still loading; elements are built whole, so never.
        /// </summary>
        public bool IsLoading
        {
            get { return false; }
        }

        public bool IsEmpty
        {
            get { return this.ElementType == ProgramElementTypes.None; }
        }

        public bool IsConnector
        {
            get { return this.ElementType == ProgramElementTypes.HorizontalLink || this.ElementType == ProgramElementTypes.VerticalLink; }
        }

        public bool IsConstant
        {
            get { return false; }
        }

        public bool IsComparator
        {
            get { return this.ElementType == ProgramElementTypes.ComparisonBlock; }
        }

        public bool IsOperator
        {
            get { return this.ElementType == ProgramElementTypes.OperationBlock; }
        }

        public bool IsFunctionBlock
        {
            get { return LadderElementFactory.IsFunctionBlock(this.ElementType); }
        }

        public bool IsJumpOrCall
        {
            get { return this.ElementType == ProgramElementTypes.Jump || this.ElementType == ProgramElementTypes.CallSubroutine; }
        }

        public bool IsEndTransition
        {
            get { return this.ElementType == ProgramElementTypes.EndTransition; }
        }

        /// <summary>
        /// Gets whether the element ends the rung (it sits in the last columns).
        /// </summary>
        public bool IsFinal
        {
            get { return LadderIlConverter.IsOutput(this.ElementType); }
        }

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
