using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou
{
    /// <summary>
    /// A program organisation unit (POU) of the program: its id, name and place in its task.
    /// </summary>
    public abstract class ProgramOrganizationUnits : EntityBase
    {
        private string _name = string.Empty;
        private int _pouIndex;

        protected ProgramOrganizationUnits()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Gets the id of the POU.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets or sets the name of the POU.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set
            {
                if (this._name != value)
                {
                    this.PreviousName = this._name;
                }

                this.SetValue(ref this._name, value, "Name");
            }
        }

        /// <summary>
        /// Gets the name the POU had before its last renaming.
        /// </summary>
        public string PreviousName { get; private set; }

        /// <summary>
        /// Gets or sets the position of the POU in its task, from 1.
        /// </summary>
        public int PouIndex
        {
            get { return this._pouIndex; }
            set { this.SetValue(ref this._pouIndex, value, "PouIndex"); }
        }

        /// <summary>
        /// Copies the name and the index of this POU, and the values the derived types add, to another.
        /// </summary>
        protected virtual void CopyTo(ProgramOrganizationUnits copy)
        {
            copy.Name = this.Name;
            copy.PouIndex = this.PouIndex;
        }

        /// <summary>
        /// Copies the POU with a new id.
        /// </summary>
        public abstract ProgramOrganizationUnits Clone();
    }
}
