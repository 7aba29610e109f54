using System.Collections.Generic;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A PID of the PID grid, with the state of its assistant.
    /// </summary>
    public class PidViewModel : DataConfigurationViewModelBase
    {
        public PidViewModel(BaseObject pid)
            : base(pid)
        {
            this.PidAdvancedViewModel = new PidAdvancedViewModel();
        }

        /// <summary>Gets the copy of the PID that the grid edits.</summary>
        public new BaseObject BaseObject
        {
            get { return (BaseObject)base.BaseObject; }
        }

        /// <summary>Gets the state of the PID's assistant.</summary>
        public PidAdvancedViewModel PidAdvancedViewModel { get; private set; }
    }

    /// <summary>
    /// The PID assistant's state: the regions (tabs) of the assistant gone through, which it shows as validated.
    /// </summary>
    public class PidAdvancedViewModel : INotifyPropertyChanged
    {
        private readonly HashSet<int> _validatedRegions = new HashSet<int>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the regions validated.</summary>
        public IEnumerable<int> ValidatedRegions
        {
            get { return this._validatedRegions; }
        }

        /// <summary>Marks a region of the assistant as validated.</summary>
        public void Validate(int region)
        {
            if (this._validatedRegions.Add(region) && this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("ValidatedRegions"));
            }
        }
    }
}
