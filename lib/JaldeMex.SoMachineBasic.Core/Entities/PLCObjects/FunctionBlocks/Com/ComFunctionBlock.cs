using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com
{
    /// <summary>
    /// The link a communication block exchanges on (the FBComLink... texts).
    /// </summary>
    public enum ComLinkEnum
    {
        SerialLine1,
        SerialLine2,
        EthernetLink
    }

    /// <summary>
    /// A communication block: the link it exchanges on, the remote device's id and the exchange
    /// timeout (in 100 ms), its first parameters on the ladder; the kinds add what they exchange.
    /// </summary>
    public abstract class ComFunctionBlock : FunctionBlock, IComFunctionBlock
    {
        /// <summary>The greatest timeout, id on a serial line and id on Ethernet, and the last address of the exchanged objects.</summary>
        public const int MaxTimeout = 65535, MaxSerialId = 247, MaxEthernetId = 255, MaxObjectAddress = 65535;

        private ComLinkEnum _link;
        private int _id;
        private int _timeout = 100;

        /// <summary>Gets or sets the link.</summary>
        public ComLinkEnum Link
        {
            get { return this._link; }
            set { this.SetValue(ref this._link, value, "Link"); }
        }

        /// <summary>Gets or sets the id of the remote device.</summary>
        public int Id
        {
            get { return this._id; }
            set { this.SetValue(ref this._id, value, "Id"); }
        }

        /// <summary>Gets or sets the exchange timeout, in 100 ms.</summary>
        public int Timeout
        {
            get { return this._timeout; }
            set { this.SetValue(ref this._timeout, value, "Timeout"); }
        }

        /// <summary>
        /// Gets the parameters shown on the block: link, id and timeout, then the kind's.
        /// </summary>
        protected override IEnumerable<string> ParameterNames
        {
            get { return new[] { "Link", "Id", "Timeout" }; }
        }

        /// <summary>
        /// Gets the fault of the block's values, or null: the link must be one the controller has
        /// (serialLines serial lines, Ethernet when hasEthernet), the id and timeout within their ranges.
        /// </summary>
        public virtual string GetError(int serialLines, bool hasEthernet)
        {
            if ((this.Link == ComLinkEnum.SerialLine2 && serialLines < 2) || (this.Link == ComLinkEnum.SerialLine1 && serialLines < 1)
                || (this.Link == ComLinkEnum.EthernetLink && !hasEthernet))
            {
                return "Link: " + this.Link + " is not configured";
            }

            return Range("Id", this.Id, 0, this.Link == ComLinkEnum.EthernetLink ? MaxEthernetId : MaxSerialId)
                ?? Range("Timeout", this.Timeout, 0, MaxTimeout);
        }

        /// <summary>
        /// Gets the fault of a value out of its range, or null.
        /// </summary>
        protected static string Range(string name, int value, int min, int max)
        {
            return value < min || value > max ? string.Format(CultureInfo.InvariantCulture, "{0}: {1} - {2}", name, min, max) : null;
        }

        /// <summary>
        /// Gets the fault of an exchange of quantity objects from first (within the objects' addresses
        /// and the largest exchange max), or null.
        /// </summary>
        protected static string Exchange(string name, int first, int quantity, int max)
        {
            return Range(name + " quantity", quantity, 1, max) ?? Range(name + " address", first, 0, MaxObjectAddress - quantity + 1);
        }
    }

    /// <summary>
    /// A block that reads or writes quantity objects of a type from the first address of the remote
    /// device into (or from) the memory words from its index.
    /// </summary>
    public abstract class ComVarBlock : ComFunctionBlock
    {
        private FBComObjTypeParameterEnums _objType;
        private int _firstObj;
        private int _quantity = 1;
        private int _indexData;

        /// <summary>Gets or sets the type of the objects exchanged.</summary>
        public FBComObjTypeParameterEnums ObjType
        {
            get { return this._objType; }
            set { this.SetValue(ref this._objType, value, "ObjType"); }
        }

        /// <summary>Gets or sets the address of the first remote object.</summary>
        public int FirstObj
        {
            get { return this._firstObj; }
            set { this.SetValue(ref this._firstObj, value, "FirstObj"); }
        }

        /// <summary>Gets or sets the number of objects exchanged.</summary>
        public int Quantity
        {
            get { return this._quantity; }
            set { this.SetValue(ref this._quantity, value, "Quantity"); }
        }

        /// <summary>Gets or sets the index of the first memory word of the data.</summary>
        public int IndexData
        {
            get { return this._indexData; }
            set { this.SetValue(ref this._indexData, value, "IndexData"); }
        }

        /// <summary>Gets the types of object the kind exchanges (the Fb...ObjectType texts of its kind).</summary>
        public abstract FBComObjTypeParameterEnums[] ObjTypes { get; }

        /// <summary>Gets the largest number of objects of the type chosen in one exchange.</summary>
        protected abstract int MaxQuantity { get; }

        protected override IEnumerable<string> ParameterNames
        {
            get { return base.ParameterNames.Concat(new[] { "ObjType", "FirstObj", "Quantity", "IndexData" }); }
        }

        /// <summary>
        /// Gets the fault of the block's values: those of any communication block, a type the kind
        /// exchanges, the quantity and addresses within the exchange's ranges.
        /// </summary>
        public override string GetError(int serialLines, bool hasEthernet)
        {
            return base.GetError(serialLines, hasEthernet)
                ?? (this.ObjTypes.Contains(this.ObjType) ? null : "ObjType: " + string.Join(", ", this.ObjTypes))
                ?? Exchange("Object", this.FirstObj, this.Quantity, this.MaxQuantity)
                ?? Range("Index", this.IndexData, 0, MaxObjectAddress);
        }

        /// <summary>Tells whether the type chosen is a bit (I, Q).</summary>
        protected bool IsBit
        {
            get { return this.ObjType == FBComObjTypeParameterEnums.I || this.ObjType == FBComObjTypeParameterEnums.Q; }
        }
    }

    /// <summary>
    /// A read of a remote device's variables (memory words, input words, inputs or outputs): up to
    /// 125 words or 2000 bits an exchange.
    /// </summary>
    public class ReadVarBlock : ComVarBlock
    {
        public override FBComObjTypeParameterEnums[] ObjTypes
        {
            get { return new[] { FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.I, FBComObjTypeParameterEnums.Q, FBComObjTypeParameterEnums.IW }; }
        }

        protected override int MaxQuantity
        {
            get { return this.IsBit ? 2000 : 125; }
        }
    }

    /// <summary>
    /// A write of a remote device's memory words or outputs: up to 123 words or 1968 bits an exchange.
    /// </summary>
    public class WriteVarBlock : ComVarBlock
    {
        public override FBComObjTypeParameterEnums[] ObjTypes
        {
            get { return new[] { FBComObjTypeParameterEnums.MW, FBComObjTypeParameterEnums.Q }; }
        }

        protected override int MaxQuantity
        {
            get { return this.IsBit ? 1968 : 123; }
        }
    }

    /// <summary>
    /// A write then read of a remote device's memory words in one exchange: up to 121 words written
    /// (from the output data index) and 125 read (into the input data index).
    /// </summary>
    public class WriteReadVarBlock : ComFunctionBlock
    {
        private int _firstReadObj;
        private int _readQuantity = 1;
        private int _firstWriteObj;
        private int _writeQuantity = 1;
        private int _indexDataIn;
        private int _indexDataOut;

        /// <summary>Gets the type of the objects exchanged: memory words.</summary>
        public FBComObjTypeParameterEnums ObjType
        {
            get { return FBComObjTypeParameterEnums.MW; }
        }

        /// <summary>Gets the types of object the kind exchanges.</summary>
        public FBComObjTypeParameterEnums[] ObjTypes
        {
            get { return new[] { FBComObjTypeParameterEnums.MW }; }
        }

        /// <summary>Gets or sets the first remote word read.</summary>
        public int FirstReadObj
        {
            get { return this._firstReadObj; }
            set { this.SetValue(ref this._firstReadObj, value, "FirstReadObj"); }
        }

        /// <summary>Gets or sets the number of words read.</summary>
        public int ReadQuantity
        {
            get { return this._readQuantity; }
            set { this.SetValue(ref this._readQuantity, value, "ReadQuantity"); }
        }

        /// <summary>Gets or sets the first remote word written.</summary>
        public int FirstWriteObj
        {
            get { return this._firstWriteObj; }
            set { this.SetValue(ref this._firstWriteObj, value, "FirstWriteObj"); }
        }

        /// <summary>Gets or sets the number of words written.</summary>
        public int WriteQuantity
        {
            get { return this._writeQuantity; }
            set { this.SetValue(ref this._writeQuantity, value, "WriteQuantity"); }
        }

        /// <summary>Gets or sets the index of the first memory word read into.</summary>
        public int IndexDataIn
        {
            get { return this._indexDataIn; }
            set { this.SetValue(ref this._indexDataIn, value, "IndexDataIn"); }
        }

        /// <summary>Gets or sets the index of the first memory word written from.</summary>
        public int IndexDataOut
        {
            get { return this._indexDataOut; }
            set { this.SetValue(ref this._indexDataOut, value, "IndexDataOut"); }
        }

        protected override IEnumerable<string> ParameterNames
        {
            get { return base.ParameterNames.Concat(new[] { "ObjType", "FirstReadObj", "ReadQuantity", "FirstWriteObj", "WriteQuantity", "IndexDataIn", "IndexDataOut" }); }
        }

        public override string GetError(int serialLines, bool hasEthernet)
        {
            return base.GetError(serialLines, hasEthernet)
                ?? Exchange("Read", this.FirstReadObj, this.ReadQuantity, 125)
                ?? Exchange("Write", this.FirstWriteObj, this.WriteQuantity, 121)
                ?? Range("Input data index", this.IndexDataIn, 0, MaxObjectAddress)
                ?? Range("Output data index", this.IndexDataOut, 0, MaxObjectAddress);
        }
    }
}
