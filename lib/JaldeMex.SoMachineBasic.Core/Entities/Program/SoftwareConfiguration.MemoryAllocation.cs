namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The memory allocations of the memory bits and words (the display's general parameters follow them).
    /// </summary>
    public partial class SoftwareConfiguration
    {
        private MemoryAllocationEntity _memoryBitsMemoryAllocation;
        private MemoryAllocationEntity _memoryWordsMemoryAllocation;

        /// <summary>Gets the allocation of the memory bits (%M).</summary>
        public MemoryAllocationEntity MemoryBitsMemoryAllocation
        {
            get { return this._memoryBitsMemoryAllocation ?? (this._memoryBitsMemoryAllocation = new MemoryAllocationEntity(this.MemoryBits)); }
        }

        /// <summary>Gets the allocation of the memory words (%MW).</summary>
        public MemoryAllocationEntity MemoryWordsMemoryAllocation
        {
            get { return this._memoryWordsMemoryAllocation ?? (this._memoryWordsMemoryAllocation = new MemoryAllocationEntity(this.MemoryWords)); }
        }
    }
}
