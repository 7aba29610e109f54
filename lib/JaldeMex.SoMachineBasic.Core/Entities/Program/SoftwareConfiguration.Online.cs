using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The objects each kind has in the controller, which the object grids may change online, and the
    /// constant memory read as double words and floats (two constant words each).
    /// </summary>
    public partial class SoftwareConfiguration
    {
        public MemoryAllocationEntity TimersMemoryAllocation
        {
            get { return new MemoryAllocationEntity(this.Timers); }
        }

        public MemoryAllocationEntity CountersMemoryAllocation
        {
            get { return new MemoryAllocationEntity(this.Counters); }
        }

        public MemoryAllocationEntity RegistersMemoryAllocation
        {
            get { return new MemoryAllocationEntity(this.Registers); }
        }

        public MemoryAllocationEntity DrumsMemoryAllocation
        {
            get { return new MemoryAllocationEntity(this.Drums); }
        }

        public MemoryAllocationEntity SchsMemoryAllocation
        {
            get { return new MemoryAllocationEntity(this.ScheduleBlocks); }
        }

        /// <summary>Gets the constant memory's allocation, in words (a double word or a float takes two).</summary>
        public MemoryAllocationEntity ConstantWordsMemoryAllocation
        {
            get { return new MemoryAllocationEntity(this.ConstantWords); }
        }

        /// <summary>Gets the constant words that start a double word (%KDi takes %KWi and %KWi+1).</summary>
        public IEnumerable<WordObject> ConstantDoubleWords
        {
            get { return this.ConstantWords.Take(this.ConstantWords.Count - 1); }
        }

        /// <summary>Gets the constant words that start a float (%KFi takes %KWi and %KWi+1).</summary>
        public IEnumerable<WordObject> ConstantMemoryFloats
        {
            get { return this.ConstantDoubleWords; }
        }
    }
}
