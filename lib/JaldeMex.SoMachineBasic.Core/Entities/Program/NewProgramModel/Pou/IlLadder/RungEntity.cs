using System;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder
{
    /// <summary>
    /// A rung of an IL/ladder POU: its name, place, comment and instruction list.
    /// </summary>
    public class RungEntity : EntityBase
    {
        private string _name = string.Empty;
        private int _rungIndex;
        private string _comment = string.Empty;
        private string _ilCode = string.Empty;

        public RungEntity()
        {
            this.Id = Guid.NewGuid();
            this.InstructionLines = new ObservableCollection<InstructionLineEntity>();
            this.LadderElements = new ObservableCollection<LadderEntity>();
        }

        /// <summary>
        /// Gets the instruction lines of the rung.
        /// </summary>
        public ObservableCollection<InstructionLineEntity> InstructionLines { get; private set; }

        /// <summary>
        /// Gets the ladder elements of the rung.
        /// </summary>
        public ObservableCollection<LadderEntity> LadderElements { get; private set; }

        /// <summary>
        /// Gets the id of the rung.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets or sets the name of the rung.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this.SetValue(ref this._name, value, "Name"); }
        }

        /// <summary>
        /// Gets or sets the position of the rung in its POU, from 0.
        /// </summary>
        public int RungIndex
        {
            get { return this._rungIndex; }
            set { this.SetValue(ref this._rungIndex, value, "RungIndex"); }
        }

        /// <summary>
        /// Gets or sets the comment of the rung.
        /// </summary>
        public string Comment
        {
            get { return this._comment; }
            set { this.SetValue(ref this._comment, value, "Comment"); }
        }

        /// <summary>
        /// Gets or sets the instruction list of the rung.
        /// </summary>
        public string IlCode
        {
            get { return this._ilCode; }
            set { this.SetValue(ref this._ilCode, value, "IlCode"); }
        }

        /// <summary>
        /// Copies the rung with a new id.
        /// </summary>
        public RungEntity Clone()
        {
            var copy = new RungEntity { Name = this.Name, Comment = this.Comment, IlCode = this.IlCode };
            foreach (var line in this.InstructionLines)
            {
                copy.InstructionLines.Add(new InstructionLineEntity { InstructionLine = line.InstructionLine });
            }

            foreach (var element in this.LadderElements)
            {
                copy.LadderElements.Add(new LadderEntity { ElementType = element.ElementType });
            }

            return copy;
        }
    }
}
