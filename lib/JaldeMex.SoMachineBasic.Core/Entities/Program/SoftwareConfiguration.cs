using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The program of a project: the POUs of the master task, the periodic (fast) task, the events
    /// and the free POUs, the watch lists, and the behaviour of the CPU.
    /// </summary>
    public class SoftwareConfiguration : EntityBase
    {
        public SoftwareConfiguration()
        {
            this.MastPous = new ObservableCollection<ProgramOrganizationUnits>();
            this.PeriodicPous = new ObservableCollection<PeriodicPou>();
            this.EventPous = new ObservableCollection<EventPou>();
            this.FreePous = new ObservableCollection<FreePou>();
            this.WatchLists = new ObservableCollection<WatchListEntity>();
        }

        /// <summary>
        /// Gets the POUs of the master task (IL/ladder and Grafcet), in order.
        /// </summary>
        public ObservableCollection<ProgramOrganizationUnits> MastPous { get; private set; }

        /// <summary>
        /// Gets the POU of the periodic task (at most one).
        /// </summary>
        public ObservableCollection<PeriodicPou> PeriodicPous { get; private set; }

        /// <summary>
        /// Gets the POUs assigned to events.
        /// </summary>
        public ObservableCollection<EventPou> EventPous { get; private set; }

        /// <summary>
        /// Gets the free POUs.
        /// </summary>
        public ObservableCollection<FreePou> FreePous { get; private set; }

        /// <summary>
        /// Gets the watch lists.
        /// </summary>
        public ObservableCollection<WatchListEntity> WatchLists { get; private set; }

        /// <summary>
        /// Gets the behaviour of the CPU.
        /// </summary>
        public CpuBehaviorConfiguration CpuBehavior { get; } = new CpuBehaviorConfiguration();
    }
}
