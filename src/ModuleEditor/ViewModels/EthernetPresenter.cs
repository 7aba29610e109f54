/*
 * Wraps EthernetController as WPF commands for an Ethernet, Modbus or EtherNet/IP entity, chosen
 * by constructor overload. Each command is created lazily once and reused. Apply-all and
 * cancel-all map onto the controller's single apply and cancel handlers, and no selected address
 * is reported.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class EthernetPresenter : EthernetController, IPresenterConfiguration
    {
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;
        private ICommand _addRemoteServerCommand;
        private ICommand _removeRemoteServerCommand;

        public ICommand AddRemoteServerCommand
        {
            get { return _addRemoteServerCommand ?? (_addRemoteServerCommand = new RelayCommand(AddRemoteServerCommandExecute, AddRemoteServerCommandCanExecute)); }
        }

        public ICommand RemoveRemoteServerCommand
        {
            // The server to remove arrives as the command parameter; with no can-execute handler,
            // enabling depends on RelayCommand's default.
            get { return _removeRemoteServerCommand ?? (_removeRemoteServerCommand = new RelayCommand<RemoteServerViewModel>(RemoveRemoteServerCommandExecute)); }
        }


        /// <summary>
        /// Each overload passes its entity to the matching base constructor.
        /// </summary>
        public EthernetPresenter(EthernetEntity ethernetEntity)
            : base(ethernetEntity)
        {
        }
              
        public EthernetPresenter(ModbusEntity modbusEntity)
            : base(modbusEntity)
        {
        }

        public EthernetPresenter(EthernetIpEntity ethernetIpEntity)
            : base(ethernetIpEntity)
        {
        }


        public ICommand ApplyAllCommand
        {
            get
            {
                // Apply-all is backed by the controller's ApplyCommand handlers, not separate
                // apply-all ones.
                return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute));
            }
        }

        public ICommand CancelAllCommand
        {
            get
            {
                return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute));
            }
        }

        public string GetSelectedAddress { get { return null; } }
    }
}
