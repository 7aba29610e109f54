using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor
{
    /// <summary>
    /// IDeviceConfigurationPresenter redefinition to provide all commands in a single interface.
    /// </summary>
    public interface IPresenterConfiguration
    {
        #region Properties

        /// <summary>
        /// Gets the apply all command.
        /// </summary>
        /// <value>
        /// The apply all command.
        /// </value>
        ICommand ApplyAllCommand { get; }

        /// <summary>
        /// Gets the cancel all command.
        /// </summary>
        /// <value>
        /// The cancel all command.
        /// </value>
        ICommand CancelAllCommand { get; }

        /// <summary>
        /// Gets the get selected address.
        /// </summary>
        /// <value>
        /// The get selected address mode.
        /// </value>
        string GetSelectedAddress { get; }

        #endregion
    }
}
