/*
 * Exposes a serial line controller to the view as a presenter. Both constructors pass their
 * arguments to the matching base constructor unchanged, and the presenter adds apply-all and
 * cancel-all commands built on the base controller's execute and can-execute methods.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    /// <summary>
    ///  defines the class that contains the presenter for the serial line 
    /// </summary>
    public class SerialLinePresenter : SerialLineController, IPresenterConfiguration
    {
        #region Fields

        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        #endregion

        #region Construction

        /// <summary>
        /// Takes the serial line as a general BaseEntity, without the PLC entity or protocol that
        /// the other constructor supplies.
        /// </summary>
        public SerialLinePresenter(DeviceObject source, BaseEntity serialLine, int portNumber) :base(source,serialLine,portNumber)
        {
        }

        public SerialLinePresenter(PlcEntity plc, DeviceObject source, SerialLineEntity serialLine, int portNumber,Protocol protocol) 
            : base(plc, source, serialLine, portNumber, protocol)
        {
        }
        #endregion

        #region Public properties
        #region Commands
        /// <summary>
        /// Gets the ApplyAllCommand.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            // Created on first read and cached in the field, so every later read returns the same
            // command instance.
            get { return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute)); }
        }

        /// <summary>
        /// Gets the CancelAllCommand.
        /// </summary>
        public ICommand CancelAllCommand
        {
            get { return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute)); }
        }
        #endregion

        public string GetSelectedAddress
        {
            get
            {
                // Returns null in every case, the same value the other presenters return when
                // nothing is selected.
                return null;
            }
        }
        #endregion
    }
}
