using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The PTO motion blocks and the PIDs of the application.
    /// </summary>
    public partial class SoftwareConfiguration
    {
        /// <summary>Gets the PTO motion blocks, a list per kind (motion task, power, move absolute, home, set position, stop, halt, read actual position).</summary>
        public IDictionary<ProgramTreeItemType, ObservableCollection<FunctionBlock>> PtoBlocks { get; } = new[]
        {
            ProgramTreeItemType.McMotionTaskPto, ProgramTreeItemType.McPowerPto, ProgramTreeItemType.McMoveAbsolutePto, ProgramTreeItemType.McHomePto, ProgramTreeItemType.McSetPositionPto,
            ProgramTreeItemType.McStopPto, ProgramTreeItemType.McHaltPto, ProgramTreeItemType.McReadActualPositionPto
        }.ToDictionary(kind => kind, kind => new ObservableCollection<FunctionBlock>());

        /// <summary>Gets the PIDs (%PID).</summary>
        public ObservableCollection<FunctionBlock> Pids { get; } = new ObservableCollection<FunctionBlock>();

        /// <summary>Gets the objects of the PTO motion blocks and the PIDs.</summary>
        public IEnumerable<FunctionBlock> PtoBlocksAndPids
        {
            get { return this.PtoBlocks.Values.SelectMany(l => l).Concat(this.Pids); }
        }
    }
}
