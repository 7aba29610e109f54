using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder
{
    /// <summary>
    /// A rung of an IL/ladder POU: its name, place, comment and instruction list.
    /// </summary>
    public class RungEntity : EntityId
    {
        private string _name = string.Empty;
        private int _rungIndex;
        private string _comment = string.Empty;
        private string _ilCode = string.Empty;
        private LanguageType _language = LanguageType.Ladder;

        public RungEntity()
        {
            this.LadderEntities = new ObservableCollection<LadderEntity>();
            this.InstructionLines = new ObservableCollection<InstructionLineEntity>();
        }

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
        /// Gets or sets the language the rung is edited in: ladder (its instruction list is made from
        /// its ladder elements) or instruction list.
        /// </summary>
        public LanguageType Language
        {
            get { return this._language; }
            set { this.SetValue(ref this._language, value, "Language"); }
        }

        /// <summary>
        /// Gets the ladder elements of the rung.
        /// </summary>
        public ObservableCollection<LadderEntity> LadderEntities { get; private set; }

        /// <summary>
        /// Gets the instruction lines of the rung.
        /// </summary>
        public ObservableCollection<InstructionLineEntity> InstructionLines { get; private set; }

        /// <summary>
        /// Copies the rung with a new id; its ladder elements get new ids too, unless they are kept (a baseline to restore).
        /// </summary>
        public RungEntity Clone(bool keepElementIds = false)
        {
            var copy = new RungEntity { Name = this.Name, Comment = this.Comment, IlCode = this.IlCode, Language = this.Language };
            foreach (var element in this.LadderEntities)
            {
                copy.LadderEntities.Add(new LadderEntity(element, keepElementIds ? element.Id : Guid.NewGuid()));
            }

            foreach (var line in this.InstructionLines)
            {
                copy.InstructionLines.Add(new InstructionLineEntity { InstructionLine = line.InstructionLine });
            }

            return copy;
        }
    }
}
