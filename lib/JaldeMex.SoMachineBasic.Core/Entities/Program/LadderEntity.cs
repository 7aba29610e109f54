using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// An element of a ladder rung: its kind, its cell (row and column from 0), its size in cells, its
    /// operand and its connections.
    /// </summary>
    public class LadderEntity : EntityBase
    {
        private ProgramElementTypes _elementType;
        private int _row;
        private int _column;
        private int _width = 1;
        private int _height = 1;
        private string _address = string.Empty;
        private Connections _connections;

        public LadderEntity()
        {
            this.Id = Guid.NewGuid();
        }

        /// <summary>
        /// Copies an element, with the id given.
        /// </summary>
        public LadderEntity(LadderEntity source, Guid id)
        {
            this.CopyValuesFrom(source);
            this.Id = id;
        }

        /// <summary>
        /// Gets the id of the element.
        /// </summary>
        public Guid Id { get; private set; }

        public ProgramElementTypes ElementType
        {
            get { return this._elementType; }
            set { this.SetValue(ref this._elementType, value, "ElementType"); }
        }

        public int Row
        {
            get { return this._row; }
            set { this.SetValue(ref this._row, value, "Row"); }
        }

        public int Column
        {
            get { return this._column; }
            set { this.SetValue(ref this._column, value, "Column"); }
        }

        /// <summary>
        /// Gets or sets the number of columns the element takes.
        /// </summary>
        public int Width
        {
            get { return this._width; }
            set { this.SetValue(ref this._width, value, "Width"); }
        }

        /// <summary>
        /// Gets or sets the number of rows the element takes.
        /// </summary>
        public int Height
        {
            get { return this._height; }
            set { this.SetValue(ref this._height, value, "Height"); }
        }

        /// <summary>
        /// Gets or sets the operand: an address, a symbol, or the expression of a block.
        /// </summary>
        public string Address
        {
            get { return this._address; }
            set { this.SetValue(ref this._address, value, "Address"); }
        }

        public Connections Connections
        {
            get { return this._connections; }
            set { this.SetValue(ref this._connections, value, "Connections"); }
        }
    }
}
