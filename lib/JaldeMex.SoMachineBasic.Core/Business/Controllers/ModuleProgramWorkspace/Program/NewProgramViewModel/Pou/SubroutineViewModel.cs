using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou
{
    /// <summary>
    /// A subroutine offered in a selection: its number and name, kept up to date.
    /// </summary>
    public abstract class SubroutineViewModel : INotifyPropertyChanged, IReleaseEvent
    {
        protected SubroutineViewModel(Subroutine subroutine)
        {
            this.Subroutine = subroutine;
            this.Subroutine.PropertyChanged += this.OnSubroutinePropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the subroutine.
        /// </summary>
        public Subroutine Subroutine { get; private set; }

        /// <summary>
        /// Gets the text shown for the subroutine: SRn, then its name.
        /// </summary>
        public string DisplayName
        {
            get { return string.IsNullOrEmpty(this.Subroutine.Name) ? "SR" + this.Subroutine.Number : "SR" + this.Subroutine.Number + " - " + this.Subroutine.Name; }
        }

        public void UnsubscribeEvent()
        {
            this.Subroutine.PropertyChanged -= this.OnSubroutinePropertyChanged;
        }

        private void OnSubroutinePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "Name" || e.PropertyName == "Number") && this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("DisplayName"));
            }
        }
    }
}
