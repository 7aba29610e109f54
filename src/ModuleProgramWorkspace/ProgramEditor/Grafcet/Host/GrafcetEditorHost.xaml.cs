using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Host
{
    /// <summary>
    /// Shows the Grafcet editor for the Grafcet POU selected in the program tree, and keeps a
    /// Grafcet presenter per Grafcet POU with the zoom, scroll position and selected node shared by
    /// the editors. It stands where the program workspace will open a Grafcet POU (the program editor
    /// issue's ProgramWorkspacePresenter is the presenter manager there).
    /// </summary>
    public partial class GrafcetEditorHost : UserControl, IGrafcetPresenterManager
    {
        private readonly IProgramWorkspaceController _workspace;
        private readonly Dictionary<GrafcetController, GrafcetPresenter> _grafcetPresenters = new Dictionary<GrafcetController, GrafcetPresenter>();

        public GrafcetEditorHost()
        {
            this.InitializeComponent();
            this.LastScaleValue = 1 / Math.Sqrt(2);
            this._workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            this._workspace.PouControllers.CollectionChanged += this.OnPouControllersChanged;
            PresenterHelper.Suscribe<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(this.OnProgramTreeSelectionChanged, ThreadOption.UIThread);
        }

        public double LastScaleValue { get; set; }

        public Point LastPositionValues { get; set; }

        public Guid LastSelectedGrafcetPou { get; set; }

        public Guid GrafcetNodeSelectedId { get; set; }

        public GrafcetPresenter GetGrafcetPresenter(GrafcetController controller, IGrafcetEditorView editorView, bool forceNewInstance)
        {
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }

            GrafcetPresenter grafcetPresenter;
            if (forceNewInstance)
            {
                grafcetPresenter = new GrafcetPresenter(controller, editorView);
            }
            else if (!this._grafcetPresenters.TryGetValue(controller, out grafcetPresenter))
            {
                grafcetPresenter = new GrafcetPresenter(controller, editorView);
                this._grafcetPresenters.Add(controller, grafcetPresenter);
            }
            else
            {
                grafcetPresenter.SetGrafcetEditorView(editorView);
            }

            return grafcetPresenter;
        }

        /// <summary>
        /// Shows the editor of the selected POU when it is a Grafcet POU, else hides it.
        /// </summary>
        private void OnProgramTreeSelectionChanged(ProgramTreeSelectionChangeEventArgs args)
        {
            var grafcetController = this._workspace.SelectedPouController as GrafcetController;
            this.grafcetEditor.GrafcetPresenterManager = this;
            this.grafcetEditor.PouController = grafcetController;
            this.Visibility = grafcetController != null ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnPouControllersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var controller in this._grafcetPresenters.Keys.Where(c => !this._workspace.PouControllers.Contains(c)).ToList())
            {
                if (this.grafcetEditor.PouController == controller)
                {
                    this.grafcetEditor.PouController = null;
                    this.Visibility = Visibility.Collapsed;
                }

                this._grafcetPresenters[controller].UnsubscribeEvent();
                this._grafcetPresenters.Remove(controller);
            }
        }
    }
}
