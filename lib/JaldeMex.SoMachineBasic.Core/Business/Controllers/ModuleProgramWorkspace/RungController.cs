using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Controller of a rung: its entity, its POU, its state and the items selected in its editors.
    /// </summary>
    public partial class RungController : BaseController<ICommonView>
    {
        private MessageLevel _rungStatus;

        public RungController(RungEntity entity, IlLadderController pouController)
        {
            this.Entity = entity;
            this.PouController = pouController;
            this.SelectedLadderItems = new ObservableCollection<object>();
            this.SelectedIlLines = new ObservableCollection<int>();
            this.Entity.PropertyChanged += this.OnEntityPropertyChanged;
            this.UpdateStatus();
        }

        /// <summary>
        /// Gets the rung.
        /// </summary>
        public RungEntity Entity { get; private set; }

        /// <summary>
        /// Gets the controller of the rung's POU.
        /// </summary>
        public IlLadderController PouController { get; private set; }

        /// <summary>
        /// Gets the state of the rung: an error while a line of its instruction list can't be read, a
        /// warning while it holds no instruction.
        /// </summary>
        public MessageLevel RungStatus
        {
            get { return this._rungStatus; }
            private set
            {
                if (this._rungStatus != value)
                {
                    this._rungStatus = value;
                    this.RaisePropertyChanged("RungStatus");
                }
            }
        }

        /// <summary>
        /// Gets the ladder elements selected in the ladder editor.
        /// </summary>
        public ObservableCollection<object> SelectedLadderItems { get; private set; }

        /// <summary>
        /// Gets the instruction lines selected in the IL editor.
        /// </summary>
        public ObservableCollection<int> SelectedIlLines { get; private set; }

        /// <summary>
        /// Stops listening to the rung and lets go the objects it has the monitoring read.
        /// </summary>
        public void Release()
        {
            this.Entity.PropertyChanged -= this.OnEntityPropertyChanged;
            this.StopMonitoring();
            if (this._rungViewModel != null)
            {
                this._rungViewModel.Release();
            }
        }

        private void OnEntityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IlCode")
            {
                this.UpdateStatus();
            }
        }

        /// <summary>
        /// Checks the rung again: an error while a line of its instruction list can't be read, a
        /// warning while it holds no instruction.
        /// </summary>
        public void UpdateStatus()
        {
            if (string.IsNullOrWhiteSpace(this.Entity.IlCode))
            {
                this.RungStatus = MessageLevel.Warning;
            }
            else
            {
                this.RungStatus = this.Entity.IlCode.Split('\n').Any(l => IlLine.Parse(l).Error != null) ? MessageLevel.Error : MessageLevel.Ok;
            }
        }
    }
}
