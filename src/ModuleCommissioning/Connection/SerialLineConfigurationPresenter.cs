/*
 * Wraps SerialLineConfigurationController for WPF binding, exposing its apply-all and cancel-all
 * logic as commands. Both constructors take the devices controller from the shared
 * ConnectionPresenter.Instance, so that instance must be set and be a ConnectionController, or the
 * cast or member access throws; the second constructor also passes a specific modem device view
 * model to the base.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    using System.Windows.Input;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

    /// <summary>
    /// The presenter.
    /// </summary>
    public class SerialLineConfigurationPresenter : SerialLineConfigurationController
    {
        /// <summary>
        /// The apply all command
        /// </summary>
        private RelayCommand _applyAllCommand;

        /// <summary>
        /// The cancel all command
        /// </summary>
        private RelayCommand _cancelAllCommand;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineConfigurationPresenter"/> class.
        /// </summary>
        public SerialLineConfigurationPresenter()
            : base(((ConnectionController)ConnectionPresenter.Instance).ConnectionDevicesController)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineConfigurationPresenter"/> class.
        /// </summary>
        /// <param name="modemDeviceViewModel">The modem Device view Model.</param>
        public SerialLineConfigurationPresenter(ModemDeviceViewModel modemDeviceViewModel)            
            : base(modemDeviceViewModel, ((ConnectionController)ConnectionPresenter.Instance).ConnectionDevicesController)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the apply all command.
        /// </summary>
        /// <value>The apply all command.</value>
        public ICommand ApplyAllCommand
        {
            get
            {
                // Built on first access and cached, so bindings share one command whose enabled
                // state comes from ApplyAllCommandCanExcecute in the base controller.
                return this._applyAllCommand ?? (this._applyAllCommand = new RelayCommand(this.ApplyAllCommandExcecute, this.ApplyAllCommandCanExcecute));
            }
        }

        /// <summary>
        /// Gets the cancel all command.
        /// </summary>
        /// <value>The cancel all command.</value>
        public ICommand CancelAllCommand
        {
            get
            {
                // Same lazy caching as ApplyAllCommand, wrapping the base cancel-all methods.
                return this._cancelAllCommand ?? (this._cancelAllCommand = new RelayCommand(this.CancelAllCommandExecute, this.CancelAllCommandCanExcecute));
            }
        }
        #endregion
    }
}
