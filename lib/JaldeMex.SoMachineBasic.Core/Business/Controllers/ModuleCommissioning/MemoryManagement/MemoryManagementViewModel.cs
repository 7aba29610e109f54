using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// What the memory management page edits: the action, the files and the memory ranges.
    /// </summary>
    public class MemoryManagementViewModel : EntityBase
    {
        private int _memoryBitMax;
        private int _memoryWordMax;
        private int _firstBit;
        private int _lastBit;
        private int _firstWord;
        private int _lastWord;
        private MemoryAction _selectedAction;
        private string _folderPath;
        private string _fileName;
        private string _sourceFile;
        private string _firmwareFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryManagementViewModel"/> class.
        /// </summary>
        public MemoryManagementViewModel()
        {
            this.Actions = new List<MemoryAction>
            {
                new MemoryAction(MemoryActionTypeEnum.Backup, MemoryOptionTypeEnum.Memories),
                new MemoryAction(MemoryActionTypeEnum.Restore, MemoryOptionTypeEnum.Memories),
                new MemoryAction(MemoryActionTypeEnum.Backup, MemoryOptionTypeEnum.Program),
                new MemoryAction(MemoryActionTypeEnum.Restore, MemoryOptionTypeEnum.Program),
                new MemoryAction(MemoryActionTypeEnum.Restore, MemoryOptionTypeEnum.Firmware)
            };
            this._selectedAction = this.Actions[0];
        }

        /// <summary>Gets the actions offered.</summary>
        public IList<MemoryAction> Actions { get; private set; }

        /// <summary>Gets or sets the action chosen.</summary>
        public MemoryAction SelectedAction
        {
            get { return this._selectedAction; }
            set { this.SetValue(ref this._selectedAction, value, "SelectedAction"); }
        }

        /// <summary>Gets or sets the number of memory bits the controller keeps.</summary>
        public int MemoryBitMax
        {
            get { return this._memoryBitMax; }
            set { this.SetValue(ref this._memoryBitMax, value, "MemoryBitMax"); }
        }

        /// <summary>Gets or sets the number of memory words the controller keeps.</summary>
        public int MemoryWordMax
        {
            get { return this._memoryWordMax; }
            set { this.SetValue(ref this._memoryWordMax, value, "MemoryWordMax"); }
        }

        /// <summary>Gets or sets the first bit of the range.</summary>
        public int FirstBit
        {
            get { return this._firstBit; }
            set { this.SetValue(ref this._firstBit, value, "FirstBit"); }
        }

        /// <summary>Gets or sets the last bit of the range.</summary>
        public int LastBit
        {
            get { return this._lastBit; }
            set { this.SetValue(ref this._lastBit, value, "LastBit"); }
        }

        /// <summary>Gets or sets the first word of the range.</summary>
        public int FirstWord
        {
            get { return this._firstWord; }
            set { this.SetValue(ref this._firstWord, value, "FirstWord"); }
        }

        /// <summary>Gets or sets the last word of the range.</summary>
        public int LastWord
        {
            get { return this._lastWord; }
            set { this.SetValue(ref this._lastWord, value, "LastWord"); }
        }

        /// <summary>Gets or sets the folder a backup goes to.</summary>
        public string FolderPath
        {
            get { return this._folderPath; }
            set { this.SetValue(ref this._folderPath, value, "FolderPath"); }
        }

        /// <summary>Gets or sets the name of the backup file.</summary>
        public string FileName
        {
            get { return this._fileName; }
            set { this.SetValue(ref this._fileName, value, "FileName"); }
        }

        /// <summary>Gets or sets the file a restore reads.</summary>
        public string SourceFile
        {
            get { return this._sourceFile; }
            set { this.SetValue(ref this._sourceFile, value, "SourceFile"); }
        }

        /// <summary>Gets or sets the firmware file.</summary>
        public string FirmwareFile
        {
            get { return this._firmwareFile; }
            set { this.SetValue(ref this._firmwareFile, value, "FirmwareFile"); }
        }

        /// <summary>Gets a value indicating whether the bit range lies in the controller's bits.</summary>
        public bool IsBitRangeValid
        {
            get { return IsRangeValid(this._firstBit, this._lastBit, this._memoryBitMax); }
        }

        /// <summary>Gets a value indicating whether the word range lies in the controller's words.</summary>
        public bool IsWordRangeValid
        {
            get { return IsRangeValid(this._firstWord, this._lastWord, this._memoryWordMax); }
        }

        /// <summary>
        /// Makes the ranges the whole of the controller's memory.
        /// </summary>
        public void ResetRanges()
        {
            this.FirstBit = 0;
            this.LastBit = this._memoryBitMax - 1;
            this.FirstWord = 0;
            this.LastWord = this._memoryWordMax - 1;
        }

        /// <summary>
        /// Tells whether a range first..last lies in 0..max-1.
        /// </summary>
        public static bool IsRangeValid(int first, int last, int max)
        {
            return first >= 0 && first <= last && last < max;
        }
    }
}
