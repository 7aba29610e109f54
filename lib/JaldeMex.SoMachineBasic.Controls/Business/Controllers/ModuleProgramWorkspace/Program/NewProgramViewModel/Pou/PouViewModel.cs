using System.Runtime.CompilerServices;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou
{
    /// <summary>
    /// The header of a POU in the editor: whether its name or its comment is being typed (undo and
    /// redo wait meanwhile). One per POU controller.
    /// </summary>
    public class PouViewModel : ViewModelBase
    {
        private static readonly ConditionalWeakTable<PouController, PouViewModel> ViewModels = new ConditionalWeakTable<PouController, PouViewModel>();
        private bool _isPouNameChanging;
        private bool _isPouCommentChanging;

        private PouViewModel(PouController controller)
        {
            this.Controller = controller;
        }

        /// <summary>
        /// Gets the controller of the POU.
        /// </summary>
        public PouController Controller { get; private set; }

        /// <summary>
        /// Gets or sets whether the POU's name is being typed.
        /// </summary>
        public bool IsPouNameChanging
        {
            get { return this._isPouNameChanging; }
            set
            {
                this._isPouNameChanging = value;
                this.OnPropertyChanged("IsPouNameChanging");
            }
        }

        /// <summary>
        /// Gets or sets whether the POU's comment is being typed.
        /// </summary>
        public bool IsPouCommentChanging
        {
            get { return this._isPouCommentChanging; }
            set
            {
                this._isPouCommentChanging = value;
                this.OnPropertyChanged("IsPouCommentChanging");
            }
        }

        /// <summary>
        /// Gets the view model of a POU's header.
        /// </summary>
        public static PouViewModel Of(PouController controller)
        {
            return ViewModels.GetValue(controller, c => new PouViewModel(c));
        }
    }

    /// <summary>
    /// Gives an IL/ladder POU's controller (a Core type, which can't name this WPF-side view model)
    /// the view model of its header.
    /// </summary>
    public static class PouViewModelExtensions
    {
        extension(IlLadderController controller)
        {
            /// <summary>
            /// Gets the view model of the POU's header.
            /// </summary>
            public PouViewModel PouViewModel
            {
                get { return Pou.PouViewModel.Of(controller); }
            }
        }
    }
}
