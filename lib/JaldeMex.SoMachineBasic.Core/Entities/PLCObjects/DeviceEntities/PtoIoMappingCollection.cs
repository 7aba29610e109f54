using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The outputs of a CPU that its pulse generators share: empty where the catalog gives no mapping.
    /// </summary>
    public class PtoIoMappingCollection
    {
        /// <summary>
        /// Gets the mappings of the pulse generators.
        /// </summary>
        public ObservableCollection<PulseTrainOutputMapping> PtoMappings { get; } = new ObservableCollection<PulseTrainOutputMapping>();
    }

    /// <summary>
    /// A pulse generator of a CPU (its function and index) and the generator whose outputs it shares.
    /// </summary>
    public class PulseTrainOutputMapping
    {
        /// <summary>
        /// Gets or sets the function of the generator.
        /// </summary>
        public PtoTypeEnum Type { get; set; }

        /// <summary>
        /// Gets or sets the index of the generator.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the index of the pulse train output that uses the same outputs.
        /// </summary>
        public int SharedIndex { get; set; }
    }

    /// <summary>
    /// A pulse train output's mapping: the outputs of its CW/CCW mode, null when it has none.
    /// </summary>
    public class PtoMapping : PulseTrainOutputMapping
    {
        /// <summary>
        /// Gets or sets the output (address) of the clockwise pulses.
        /// </summary>
        public string CwCcwFirstOutputMapping { get; set; }

        /// <summary>
        /// Gets or sets the output (address) of the counterclockwise pulses.
        /// </summary>
        public string CwCcwSecondOutputMapping { get; set; }
    }
}
