/*
 * Connects the hardware-configuration editor to the hardware tree by keeping a single
 * SelectedIndex in step with the published current configuration item. SelectedIndex -1 selects
 * the CPU, 100 selects Cartridge1, 200 selects Cartridge2, and 0 or more selects the device view
 * model at that position. Selections made here go out through PublishSelectionChange. Selections
 * made elsewhere arrive in CurrentConfigurationItemChange, which sets SelectedIndex and
 * CurrentConfigurationType. Removals, whether from the toolbar command, the Delete key or a tree
 * Remove request, all end by publishing the resulting selection. Project changes and the loss of a
 * selected communication interface fall back to the CPU through SelectCpu.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;

using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Events;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class HardwareConfigurationPresenter : HardwareConfigurationController
    {

        #region Field


        /// <summary>
        /// Backing fields for the command properties; each stays null until its property is first
        /// read.
        /// </summary>
        private ICommand _zoomCommand;

        private ICommand _zoomOutCommand;

        private ICommand _removeDeviceCommand;

        private ICommand _moveLeftCommand;

        private ICommand _moveRightCommand;

        private ICommand _addExtensionCommand;

        private ICommand _moveExtensionCommand;

        private ICommand _replaceExtensionCommand;

        private ICommand _replaceCpuCommand;

        private ICommand _placeCartridgeCommand;

        /// <summary>
        /// Set by a Rename request and cleared by EndRename from the hardware tree; while true,
        /// ExternKeyCommand ignores the Delete key.
        /// </summary>
        private bool _inRenamingMode;
        #endregion Field

        public ICommand ZoomInCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance. The same pattern is used by every command property below.
                return _zoomCommand ?? (_zoomCommand = new RelayCommand(ZoomInCommandExcecute, ZoomInCommandCanExcecute));
            }
        }
        public ICommand ZoomOutCommand
        {
            get
            {
                return _zoomOutCommand ?? (_zoomOutCommand = new RelayCommand(ZoomOutCommandExcecute, ZoomOutCommandCanExcecute));
            }
        }
        public ICommand MoveLeftCommand
        {
            get
            {
                return _moveLeftCommand ?? (_moveLeftCommand = new RelayCommand(MoveLeftCommandExecute, MoveLeftCommandCanExecute));
            }
        }
        public ICommand MoveRightCommand
        {
            get
            {
                return _moveRightCommand ?? (_moveRightCommand = new RelayCommand(MoveRightCommandExecute, MoveRightCommandCanExecute));
            }
        }
        public ICommand RemoveDeviceCommand
        {
            get
            {
                // Bound to the notifying variant, so removing a device from the editor also
                // publishes the selection left after the removal.
                return _removeDeviceCommand ?? (_removeDeviceCommand = new RelayCommand(RemoveDeviceCommandExecuteWithNotify, RemoveDeviceCommandCanExecute));
            }
        }

        public ICommand AddExtensionCommand
        {
            get
            {
                return _addExtensionCommand ?? (_addExtensionCommand = new RelayCommand(AddExtensionCommandExecute, AddExtensionCommandCanExecute));
            }
        }
        public ICommand MoveExtensionCommand
        {
            get
            {
                return _moveExtensionCommand ?? (_moveExtensionCommand = new RelayCommand(MoveExtensionCommandExecute, MoveExtensionCommandCanExecute));
            }
        }
        public ICommand ReplaceExtensionCommand
        {
            get
            {
                return _replaceExtensionCommand ?? (_replaceExtensionCommand = new RelayCommand(ReplaceExtensionCommandExecute, ReplaceExtensionCommandCanExecute));
            }
        }

        public ICommand ReplaceCpuCommand
        {
            get
            {
                return _replaceCpuCommand ?? (_replaceCpuCommand = new RelayCommand(ReplaceCpuCommandExecute, ReplaceCpuCommandCanExecute));
            }
        }

        public ICommand PlaceCartridgeCommand
        {
            get
            {
                return _placeCartridgeCommand ?? (_placeCartridgeCommand = new RelayCommand(PlaceCartridgeCommandExecute, PlaceCartridgeCommandCanExecute));
            }
        }

        #region .Ctors

        public HardwareConfigurationPresenter()
        {
            _inRenamingMode = false;
            // Both subscriptions are delivered on the UI thread, so the handlers can set bound
            // properties such as SelectedIndex directly.
            PresenterHelper.Suscribe<HardwareTreeViewCommandEvent, HardwareTreeViewCommandEventArgs>(HardwareTreeViewCommandHandler, ThreadOption.UIThread);
            PresenterHelper.Suscribe<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(CurrentConfigurationItemChange, ThreadOption.UIThread);
            // Watches removals from the device view model list, so a selected communication
            // interface that disappears does not leave a dangling selection.
            HardwareErrorManagementService.PlcViewModel.ModuleDeviceViewModels.CollectionChanged += OnModuleDeviceViewModelsCollectionChanged; 
        }

        #endregion .Ctors

        /// <summary>
        /// Translates SelectedIndex into a CurrentConfigurationItemChangeEventArgs and publishes
        /// it; the event args are always published, even when no branch fills them in.
        /// </summary>
        public void PublishSelectionChange()
        {

            CurrentConfigurationItemChangeEventArgs eventArgs = new CurrentConfigurationItemChangeEventArgs();

            // Indexes from 0 up to Count-1 address device view models; the values 100, 200 and -1
            // fall outside this range and are tested in the branches below.
            if (SelectedIndex >= 0 && SelectedIndex < PlcViewModel.ModuleDeviceViewModels.Count)
            {
                var vm = PlcViewModel.ModuleDeviceViewModels[SelectedIndex];

                if (vm.DeviceType == DeviceType.Extension)
                {
                    // The same index is used for ModuleDeviceViewModels and Plc.Extensions, so
                    // extensions must sit at the same positions in both lists; for example, the
                    // view model at index 2 maps to Extensions[2].
                    eventArgs.Device = CurrentProject.HardwareConfiguration.Plc.Extensions[SelectedIndex];
                    eventArgs.Type = ModuleHardwareTreeItemType.Extension;
                    CurrentConfigurationType = ConfigurationViewType.Extension;
                }
                else if (vm.DeviceType == DeviceType.CommunicationInterface)
                {
                    // A communication interface is published with no device, and
                    // CurrentConfigurationType is left unchanged here.
                    eventArgs.Device = null;
                    eventArgs.Type = ModuleHardwareTreeItemType.CommunicationCommunicationInterface; 
                }
                

                // Setting Sender lets this presenter's own CurrentConfigurationItemChange handler
                // skip the echo of this event.
                eventArgs.Sender = this;
            }
            else if (SelectedIndex == 100)
            {
                eventArgs.Device = CurrentProject.HardwareConfiguration.Plc.Cartridge1;
                eventArgs.Type = ModuleHardwareTreeItemType.Cartridge1;
                eventArgs.Sender = this;
            }
            else if (SelectedIndex == 200)
            {
                eventArgs.Device = CurrentProject.HardwareConfiguration.Plc.Cartridge2;
                eventArgs.Type = ModuleHardwareTreeItemType.Cartridge2;
                eventArgs.Sender = this;
            }
            else if (SelectedIndex == -1)
            {
                eventArgs.Device = CurrentProject.HardwareConfiguration.Plc.Cpu;
                eventArgs.Type = ModuleHardwareTreeItemType.Cpu;
                eventArgs.Sender = this;
            }

            // When SelectedIndex matches none of the cases, the args carry no Sender, so this
            // class's own handler processes them as well.
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(eventArgs);
        }

        /// <summary>
        /// Handles Delete on key release by removing the selected extension or cartridge. The CPU
        /// (-1) is excluded, and nothing happens while a tree item is being renamed.
        /// </summary>
        public void ExternKeyCommand(KeyEventArgs e)
        {
            var testForRemoveExtention = e.Key == Key.Delete && e.IsUp && SelectedIndex != -1 && !_inRenamingMode;

            if (testForRemoveExtention)
            {
                // An extension is removable only when the extension view is shown and
                // SelectedIndex is a valid position in Plc.Extensions.
                var RemoveExtensionConditions = CurrentConfigurationType == ConfigurationViewType.Extension && RemoveExtensionCommandCanExecute()
                                                && SelectedIndex < CurrentProject.HardwareConfiguration.Plc.Extensions.Count;
                // The cartridge slots use the general remove check instead of the extension check.
                var RemoveDeviceConditions = RemoveDeviceCommandCanExecute()
                                             && (SelectedIndex == 100 || SelectedIndex == 200);

                if (RemoveExtensionConditions || RemoveDeviceConditions)
                {
                    // The key is marked handled before removal, so the press does not also reach
                    // other handlers.
                    e.Handled = true;
                    RemoveDeviceCommandExecuteWithNotify();
                }
            }
        }
        private void HardwareTreeViewCommandHandler(HardwareTreeViewCommandEventArgs args)
        {
            if (args != null)
            {
                // Rename and EndRename only toggle the renaming flag and return without touching
                // the selection.
                if (args.RequestedCommand == RequestedCommand.Rename)
                {
                    _inRenamingMode = true;
                    return;
                }

                if (args.RequestedCommand == RequestedCommand.EndRename)
                {
                    _inRenamingMode = false;
                    return;
                }

                // A Remove request from the tree takes the same path as
                // RemoveDeviceCommandExecuteWithNotify: remove first, then publish the new
                // selection.
                if (args.RequestedCommand == RequestedCommand.Remove && this.RemoveDeviceCommandCanExecute())
                {
                    this.RemoveDeviceCommandExecute();
                    PublishSelectionChange();
                }
            }
        }

        private void RemoveDeviceCommandExecuteWithNotify()
        {
            RemoveDeviceCommandExecute();
            PublishSelectionChange();
        }
        /// <summary>
        /// Every project switch resets the editor to the CPU and publishes that selection.
        /// </summary>
        protected override void OnCurrentProjectChanged(object sender, EventArgs args)
        {
            base.OnCurrentProjectChanged(sender, args);
            SelectCpu();
        }

        protected override void OnCurrentProjectReloaded(object sender, ProjectLoadedEventArgs args)
        {
            base.OnCurrentProjectReloaded(sender, args);

            // On a reload, the CPU is selected only when the reload asks for it; otherwise the
            // current selection is kept.
            if (args.GoCpuView)
            {
                SelectCpu();
            }
        }

        private void SelectCpu()
        {
            // Set before publishing, because PublishSelectionChange reads SelectedIndex to choose
            // the CPU branch.
            SelectedIndex = -1;
            PublishSelectionChange();
        }
        private void OnModuleDeviceViewModelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    var moduleDeviceViewModel = item as ModuleDeviceViewModel;
                    if (moduleDeviceViewModel != null) {
                        // Only a removed communication interface whose Index equals the current
                        // selection moves the selection to the CPU; other removals keep
                        // SelectedIndex as it is.
                        if (moduleDeviceViewModel.DeviceType == DeviceType.CommunicationInterface && moduleDeviceViewModel.Index == SelectedIndex)
                        {
                            SelectCpu();
                        }
                    }
                }
            }
        }

        private void CurrentConfigurationItemChange(CurrentConfigurationItemChangeEventArgs args)
        {
            // Events published by this presenter are ignored, so a selection made here is not
            // applied a second time.
            if (args != null && args.Sender != this)
            {
                switch (args.Type)
                {
                    case ModuleHardwareTreeItemType.Tree:
                        CurrentConfigurationType = ConfigurationViewType.PlcOverview;
                        break;

                    case ModuleHardwareTreeItemType.Extension:
                        CurrentConfigurationType = ConfigurationViewType.Extension;
                        // The device is looked up in Plc.Extensions by reference; a device that is
                        // not a ModuleExtensionObject is cast to null before the lookup. The same
                        // lookup is repeated in the cases below.
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    case ModuleHardwareTreeItemType.CommunicationCommunicationInterface:
                        CurrentConfigurationType = ConfigurationViewType.CommPorts;
                        // First throws InvalidOperationException when the list holds no
                        // communication interface view model.
                        SelectedIndex = PlcViewModel.ModuleDeviceViewModels.First(m => m.DeviceType == DeviceType.CommunicationInterface).Index;
                        break;

                    case ModuleHardwareTreeItemType.Controller:
                        // The same tree item type opens the Cpu view for a CpuDeviceObject and the
                        // ControllerBase view for any other device.
                        CurrentConfigurationType = args.Device is CpuDeviceObject ? ConfigurationViewType.Cpu : ConfigurationViewType.ControllerBase ;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    case ModuleHardwareTreeItemType.InternalInputs:
                        CurrentConfigurationType = args.Device is CpuDeviceObject ? ConfigurationViewType.CpuInputs : ConfigurationViewType.ControllerBaseInputs;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    case ModuleHardwareTreeItemType.InternalOutputs:
                        CurrentConfigurationType = ConfigurationViewType.CpuOutputs;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    case ModuleHardwareTreeItemType.InternalHighSpeedCounters:
                        CurrentConfigurationType = ConfigurationViewType.HighSpeedCounters;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    case ModuleHardwareTreeItemType.InternalFastInput:
                        CurrentConfigurationType = ConfigurationViewType.FastInput;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    case ModuleHardwareTreeItemType.InternalPulseGenerators:
                        CurrentConfigurationType = ConfigurationViewType.PulseGenerator;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;
                    
                    case ModuleHardwareTreeItemType.EthernetPort:
                    case ModuleHardwareTreeItemType.ModbusSerialLine:
                    case ModuleHardwareTreeItemType.AsciiSerialLine:
                    case ModuleHardwareTreeItemType.ModbusSerialIOScanner:
                    case ModuleHardwareTreeItemType.ModemSerialLine:
                        // Asks the catalogue how many serial lines the current CPU reference
                        // provides; ports above that count belong to a cartridge.
                        var serialLinePortNumber = CatalogHelper.GetSerialLineNumber(
                                ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(CurrentProject.HardwareConfiguration.Plc.Cpu.Reference));

                        // Example: with a CPU that provides 2 serial lines, port 1 or 2 selects
                        // the CPU (-1), and port 1 opens SerialPort1 while port 2 opens
                        // SerialPort2. Port 3 goes to the else branch.
                        if (args.SerialLinePortNumber <= serialLinePortNumber)
                        {
                            
                            SelectedIndex = -1;
                            CurrentConfigurationType = args.SerialLinePortNumber == 1 ? ConfigurationViewType.SerialPort1 : ConfigurationViewType.SerialPort2;

                        }
                        else
                        {
                            // A cartridge serial line is always shown in the SerialPort1 view.
                            CurrentConfigurationType = ConfigurationViewType.SerialPort1;

                            // Cartridge1 is chosen when it exists, has an additional serial line
                            // configuration and the event device is not Cartridge2. Otherwise
                            // Cartridge2 is tried. If neither qualifies, SelectedIndex keeps its
                            // previous value.
                            if (CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null && args.Device != CurrentProject.HardwareConfiguration.Plc.Cartridge2
                                && CurrentProject.HardwareConfiguration.Plc.Cartridge1.AdditionalSerialLineConfiguration != null)
                            {
                                    SelectedIndex = 100;
                            }
                            else if (CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null
                                && CurrentProject.HardwareConfiguration.Plc.Cartridge2.AdditionalSerialLineConfiguration != null)
                            {
                                SelectedIndex = 200; 
                            }
                        }
                        break;

                    case ModuleHardwareTreeItemType.USBDriveSupport:
                        CurrentConfigurationType = ConfigurationViewType.USBDriveSupport;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    case ModuleHardwareTreeItemType.ProtectionSettings:
                        CurrentConfigurationType = ConfigurationViewType.ProtectionSettings;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    // Selecting the CPU item opens the Plc view rather than the Cpu view used by
                    // the Controller case.
                    case ModuleHardwareTreeItemType.Cpu:
                        CurrentConfigurationType = ConfigurationViewType.Plc;
                        SelectedIndex = -1;
                        break;

                    case ModuleHardwareTreeItemType.Modbus:
                        CurrentConfigurationType = ConfigurationViewType.ModbusSettings;
                        SelectedIndex = CurrentProject.HardwareConfiguration.Plc.Extensions.IndexOf(args.Device as ModuleExtensionObject);
                        break;

                    // The network and serial settings items below all belong to the CPU, so they
                    // reset SelectedIndex to -1.
                    case ModuleHardwareTreeItemType.SerialLine:
                        SelectedIndex = -1;
                        CurrentConfigurationType = ConfigurationViewType.SerialLine;
                        break;

                    case ModuleHardwareTreeItemType.ModbusTCPIP:
                        SelectedIndex = -1;
                        CurrentConfigurationType = ConfigurationViewType.ModbusEthernetTCPIP;
                        break;

                    case ModuleHardwareTreeItemType.EthernetIP:
                        SelectedIndex = -1;
                        CurrentConfigurationType = ConfigurationViewType.EthernetIPSettings;
                        break;

                    case ModuleHardwareTreeItemType.TCPIPSettings:
                        SelectedIndex = -1;
                        CurrentConfigurationType = ConfigurationViewType.TcpipSettings; 
                    break;

                    // These values match the slot indexes that PublishSelectionChange maps back to
                    // Cartridge1 (100) and Cartridge2 (200).
                    case ModuleHardwareTreeItemType.Cartridge1:
                        CurrentConfigurationType = ConfigurationViewType.Cartridge1;
                        SelectedIndex = 100;
                        break;
                    
                    case ModuleHardwareTreeItemType.Cartridge2:
                        CurrentConfigurationType = ConfigurationViewType.Cartridge2;
                        SelectedIndex = 200;
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
