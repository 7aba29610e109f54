using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou
{
    /// <summary>
    /// Controller of a POU: the POU and its state.
    /// </summary>
    public abstract partial class PouController : BaseController<ICommonView>, IReleaseEvent
    {
        private readonly ProgramOrganizationUnits _pou;
        private MessageLevel _pouStatus;

        protected PouController(ProgramOrganizationUnits pou)
        {
            this._pou = pou;
        }

        /// <summary>
        /// Makes the controller of a POU of a type; a virtualized one (a copy, as the report draws it) records no edit.
        /// </summary>
        public static PouController Create(PouType type, ProgramOrganizationUnits pou, IUndoRedoService undoRedo, bool isVirtualized)
        {
            if (type == PouType.Grafcet)
            {
                return new GrafcetController((GrafcetPou)pou, isVirtualized) { UndoRedo = undoRedo };
            }

            return new IlLadderController((IlLadderPou)pou) { UndoRedo = isVirtualized ? null : undoRedo };
        }

        /// <summary>
        /// Gets the POU.
        /// </summary>
        public ProgramOrganizationUnits Pou
        {
            get { return this._pou; }
        }

        /// <summary>
        /// Gets the state of the POU, the worst of its parts.
        /// </summary>
        public MessageLevel PouStatus
        {
            get { return this._pouStatus; }
            protected set
            {
                if (this._pouStatus != value)
                {
                    this._pouStatus = value;
                    this.RaisePropertyChanged("PouStatus");
                }
            }
        }

        /// <summary>
        /// Stops listening to the POU and its parts.
        /// </summary>
        public abstract void Release();

        /// <summary>
        /// Stops listening to the POU and its parts.
        /// </summary>
        public void UnsubscribeEvent()
        {
            this.Release();
        }
    }
}
