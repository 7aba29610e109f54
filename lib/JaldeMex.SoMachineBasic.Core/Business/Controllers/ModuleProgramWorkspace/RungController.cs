using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Controller of a rung: its entity, its POU, its state and the items selected in its editors.
    /// </summary>
    public class RungController : BaseController<ICommonView>
    {
        private MessageLevel _rungStatus;

        public RungController(RungEntity entity, PouController pouController)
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
        public PouController PouController { get; private set; }

        /// <summary>
        /// Gets the state of the rung: a warning while it holds no instruction.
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
        /// Gets or sets a value indicating whether the rung is shown in ladder (else in instruction list).
        /// </summary>
        public bool IsLadderSelected { get; set; }

        /// <summary>
        /// Gets the ladder elements selected in the ladder editor.
        /// </summary>
        public ObservableCollection<object> SelectedLadderItems { get; private set; }

        /// <summary>
        /// Gets the instruction lines selected in the IL editor.
        /// </summary>
        public ObservableCollection<int> SelectedIlLines { get; private set; }

        /// <summary>
        /// Stops listening to the rung.
        /// </summary>
        public void Release()
        {
            this.Entity.PropertyChanged -= this.OnEntityPropertyChanged;
        }

        private void OnEntityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IlCode")
            {
                this.UpdateStatus();
            }
        }

        private void UpdateStatus()
        {
            this.RungStatus = string.IsNullOrWhiteSpace(this.Entity.IlCode) ? MessageLevel.Warning : MessageLevel.Ok;
        }
    }
}
