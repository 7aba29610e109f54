/*
 * Hosts the pulse generator setup in an owner window and ties that window's life to the
 * presenter's apply and cancel commands. Once a PulseTrainOutputPresenter becomes the data
 * context, the control follows its advanced view model so the window title tracks the Address. The
 * buttons run apply or cancel and then close the owner, while closing by the window frame runs
 * cancel instead.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for PulseGeneratorAssistant.xaml
    /// </summary>
    public partial class PulseGeneratorAssistant : UserControl
    {
        #region Fields

        private Window _owner;
        private PulseTrainOutputPresenter _ptoPresenter;

        #endregion

        #region Constructors

        public PulseGeneratorAssistant()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only this constructor wires the events; the parameterless one leaves the control with no
        /// owner, no title updates and no close handling.
        /// </summary>
        public PulseGeneratorAssistant(Window owner)
          : this()
        {
            this._owner = owner;
            if (this._owner != null)
            {
                this._owner.Closing += this.HandlerOwnerClosing;
            }

            this.DataContextChanged += this.HandlerDataContextChanged;
        }

        #endregion

        #region Callbacks

        private void HandlerDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var ptoPresenter = this.DataContext as PulseTrainOutputPresenter;
            if (ptoPresenter != null)
            {
                this._ptoPresenter = ptoPresenter;
                // This subscription is undone in Close and in the owner's Closing handler, so the
                // view model stops calling into this control once the window goes away.
                this._ptoPresenter.SelectedDataObjectVm.AdvancedViewModel.PropertyChanged += this.OnAdvancedViewModelPropertyChanged;
            }
        }

        private void OnAdvancedViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var advancerdViewModel = sender as PulseGeneratorAdvancedViewModel;
            // Other property changes are ignored; the title is rebuilt from the localized format
            // string with the new Address in its placeholder.
            if (advancerdViewModel != null && e.PropertyName.Equals("Address"))
            {
                this._owner.Title = string.Format(LocalizationResources.PulseGeneratorAssistantTitle, advancerdViewModel.Address);
            }
        }

        private void HandlerOwnerClosing(object sender, CancelEventArgs e)
        {
            // To cancel pto byte allocation if user closes dialog with [X]
            if (this._ptoPresenter != null && this._ptoPresenter.CancelSelectedCommand != null && this._ptoPresenter.CancelSelectedCommand.CanExecute(null))
            {
                this._ptoPresenter.CancelSelectedCommand.Execute(null);
            }

            if (this._ptoPresenter != null)
            {
                this._ptoPresenter.SelectedDataObjectVm.AdvancedViewModel.PropertyChanged -= this.OnAdvancedViewModelPropertyChanged;
            }
        }

        private void HandlerApplyButtonClick(object sender, RoutedEventArgs e)
        {
            this._ptoPresenter.ApplySelectedCommand.Execute(null);
            this.Close();
        }

        private void HandlerCancelButtonClick(object sender, RoutedEventArgs e)
        {
            this._ptoPresenter.CancelSelectedCommand.Execute(null);
            this.Close();
        }

        #endregion

        private void Close()
        {
            if (this._ptoPresenter != null)
            {
                this._ptoPresenter.SelectedDataObjectVm.AdvancedViewModel.PropertyChanged -= this.OnAdvancedViewModelPropertyChanged;
            }

            // The Closing handler is unhooked before closing, otherwise closing the owner could
            // also run the cancel command right after an apply.
            this._owner.Closing -= this.HandlerOwnerClosing;
            this._owner.Close();
        }
    }
}
