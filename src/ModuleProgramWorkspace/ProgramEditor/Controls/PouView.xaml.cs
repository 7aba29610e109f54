using System;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// The view of a ladder or IL POU (its DataContext is the POU's <see cref="IlLadderController"/>):
    /// the ladder toolbar of the shortcut set chosen in the system settings, over the POU's rungs
    /// (a <see cref="RungControl"/> each). The rungs and the toolbars find it as their ancestor: its
    /// context menu tells the rungs where a right click happened, and the toolbars put their menus
    /// in its adorner layer. Copy, cut and paste of its context menu go to the POU's selected rung.
    /// </summary>
    public partial class PouView : UserControl
    {
        public PouView()
        {
            this.InitializeComponent();
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (s, e) => this.Controller.CopySelectedLadderItems(), (s, e) => e.CanExecute = this.Controller != null && this.Controller.CanCopyCutSelectedLadderItems()));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, (s, e) => this.Controller.CutSelectedLadderItems(), (s, e) => e.CanExecute = this.Controller != null && this.Controller.CanCopyCutSelectedLadderItems()));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, (s, e) => this.Controller.PasteLadderItems(), (s, e) => e.CanExecute = this.Controller != null && this.Controller.CanPasteLadderItems()));
            // The program tree asks for the rung it selected (even one selected already) to be shown.
            PresenterHelper.Suscribe<VirtualizingGridBringIntoViewEvent, EventArgs>(e => { if (this.rungsGrid.SelectedItem != null) this.rungsGrid.BringIntoView(this.rungsGrid.SelectedItem); }, ThreadOption.PublisherThread);
            this.PreviewMouseDown += (s, e) =>
            {
                if (!this.IsKeyboardFocusWithin)
                {
                    this.Focus();
                }
            };
        }

        /// <summary>
        /// Gets the controller of the POU shown.
        /// </summary>
        public IlLadderController Controller
        {
            get { return this.DataContext as IlLadderController; }
        }
    }
}
