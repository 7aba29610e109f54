/*
 * Drives the module editor's detail pane. When the hardware tree reports a new current
 * configuration item, it picks a view type and builds the matching detail presenter, which becomes
 * PresenterConfiguration and exposes its Apply All and Cancel All commands. The constructor
 * subscribes the change handler with delivery requested on the UI thread. Before switching, the
 * handler can ask the user through AttachedView whether to apply or cancel pending edits, then
 * releases the old presenter. One hardware configuration presenter is created up front: its
 * PlcViewModel feeds several detail presenters, and key presses and the attached view are passed
 * on to it.
 */
using System;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor
{
    /// <summary>
    /// Uses AttachedView, CurrentProject, CurrentConfigurationType and RaisePropertyChanged from
    /// ModuleEditorController. Adds the choice of detail presenter driven by tree selection, and
    /// keeps that presenter and the shared hardware presenter.
    /// </summary>
    public class ModuleEditorPresenter : ModuleEditorController
    {
        #region Fields

        /// <summary>
        /// Detail presenter for the item now selected in the tree. On each accepted change event it
        /// is unsubscribed, disposed and replaced. It is null before the first event, for a moment
        /// during the swap, and afterwards when no case builds a presenter.
        /// </summary>
        private IPresenterConfiguration _presenterConfiguration;
        /// <summary>
        /// Built in the constructor. Its PlcViewModel is handed to the error, device, expansion,
        /// modem and consumption presenters, and it receives the attached view and forwarded key
        /// presses.
        /// </summary>
        private HardwareConfigurationPresenter _hardwareConfigurationPresenter;
        /// <summary>
        /// Re-entry guard. It is true only while the save question and the chosen Apply All or
        /// Cancel All run. Any change event handled in that window returns at once and skips the
        /// presenter switch as well.
        /// </summary>
        private bool _isConfigurationItemChanging;

        #endregion

        #region Properties

        /// <summary>
        /// The setter compares references and raises PropertyChanged only on a real change, so
        /// assigning null when it is already null raises nothing. ApplyAllCommand and
        /// CancelAllCommand read the same field, so they always reflect the presenter held here.
        /// </summary>
        public IPresenterConfiguration PresenterConfiguration
        {
            get { return _presenterConfiguration; }
            set
            {
                if (_presenterConfiguration != value)
                {
                    _presenterConfiguration = value;
                    RaisePropertyChanged("PresenterConfiguration");
                }
            }
        }

        /// <summary>
        /// Uses the same change-only notification as PresenterConfiguration. The constructor writes
        /// the field directly, so that first assignment raises no notification.
        /// </summary>
        public HardwareConfigurationPresenter HardwareConfigurationPresenter
        {
            get { return _hardwareConfigurationPresenter; }
            set
            {
                if (_hardwareConfigurationPresenter != value)
                {
                    _hardwareConfigurationPresenter = value;
                    RaisePropertyChanged("HardwareConfigurationPresenter");
                }
            }
        }

        /// <summary>
        /// Forwards the current detail presenter's command. It is null when no detail presenter
        /// exists, for example before the first tree event or after a case that builds nothing.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get { return _presenterConfiguration == null ? null : _presenterConfiguration.ApplyAllCommand; }
        }

        /// <summary>
        /// Counterpart of ApplyAllCommand with the same null rule. The change handler executes it
        /// when the user answers anything but Yes or Ok.
        /// </summary>
        public ICommand CancelAllCommand
        {
            get { return _presenterConfiguration == null ? null : _presenterConfiguration.CancelAllCommand; }
        }

        #endregion

        /// <summary>
        /// A change event handled before SetAttachedView skips the save question, because
        /// AttachedView is still null, and builds presenters with a null view.
        /// </summary>
        public ModuleEditorPresenter()
        {
            // Delivery on the UI thread lets the handler show a modal question and replace bound
            // properties directly.
            PresenterHelper.Suscribe<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>
                (CurrentConfigurationItemChange, ThreadOption.UIThread);

            _hardwareConfigurationPresenter = new HardwareConfigurationPresenter();
        }

        /// <summary>
        /// configuration item change event handler
        /// </summary>
        /// <param name="args"></param>
        private void CurrentConfigurationItemChange(CurrentConfigurationItemChangeEventArgs args)
        {
            // Works in two stages. First, if the current presenter has pending changes
            // (ApplyAllCommand can execute) and the sender is a hardware tree presenter, it asks
            // the user and applies or cancels. Second, unless this instance is the sender, it
            // releases the old presenter and builds a new one from args.Type. A null args does
            // nothing. When the sender is not a tree presenter, the old presenter is released
            // without Apply or Cancel running.
            if (_isConfigurationItemChanging)
            {
                return;
            }
            //ask whether to save the change make in the current configuration form
            if (PresenterConfiguration != null
                    && PresenterConfiguration.ApplyAllCommand != null
                    && PresenterConfiguration.ApplyAllCommand.CanExecute(null)
                    && PresenterConfiguration.CancelAllCommand != null
                && AttachedView != null
                && args != null
                && (args.Sender is IHardwareTreePresenter))
            {
                // Set before Ask so that any change event handled while the dialog or a command is
                // running returns at the guard instead of asking again.
                _isConfigurationItemChanging = true;
                // Yes is passed as the default response. Example: the user edits a value and then
                // clicks another tree node. ApplyAllCommand can execute, so this warning appears
                // before the edited presenter is discarded.
                var choice = AttachedView.Ask(LocalizationResources.SavePendingChangeQuestionMsg,
                LocalizationResources.SavePendingChangeQuestionTitle,
                UserNotification.InformationLevel.Warning, UserNotification.QuestionResponses.Yes);
                // Yes and Ok both keep the edits. Every other response runs Cancel All, so pending
                // edits are never left unresolved when the question was shown.
                if (choice == UserNotification.QuestionResponses.Yes || choice == UserNotification.QuestionResponses.Ok)
                {
                   PresenterConfiguration.ApplyAllCommand.Execute(null);
                }
                else
                {
                    PresenterConfiguration.CancelAllCommand.Execute(null);
                }
                // Cleared before the switch below, so events raised while the new presenter is
                // built are handled normally.
                _isConfigurationItemChanging = false;
            }
            // unregiste the event
            if (args != null && args.Sender != this)
            {
                // Calls UnsubscribeEvent and then Dispose on the old presenter, each only when it
                // implements that interface. A null presenter fails both casts, so nothing runs
                // before the first selection.
                var release = PresenterConfiguration as IReleaseEvent;
                if (release != null)
                {
                    release.UnsubscribeEvent();
                }
                var dispose = PresenterConfiguration as IDisposable;
                if (dispose != null)
                {
                    dispose.Dispose();
                }
                // Cleared before the switch so that no disposed presenter stays bound if a case
                // builds nothing or the default throws. This raises PropertyChanged once, and the
                // new presenter raises it again.
                PresenterConfiguration = null;
                // Every case sets CurrentConfigurationType before assigning any presenter. Every
                // presenter built here gets the current AttachedView through its initializer. Only
                // the serial line cases can end with no presenter at all.
                switch (args.Type)
                {
                    // Error view. The presenter works on the shared PlcViewModel, not on
                    // args.Device.
                    case ModuleHardwareTreeItemType.Ecb:
                        CurrentConfigurationType = ConfigurationViewType.EcbView;
                        PresenterConfiguration = new ErrorsPresenter(_hardwareConfigurationPresenter.PlcViewModel)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    // DevicePresenter receives args.Device and the view type. The same class also
                    // serves the Ethernet master, device selection, expansion and modem cases,
                    // each with its own view type.
                    case ModuleHardwareTreeItemType.MasterBus:
                        CurrentConfigurationType = ConfigurationViewType.MasterBusView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, args.Device, ConfigurationViewType.MasterBusView)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    // args.Device is ignored here. The Ethernet master presenter is built with a
                    // null device and the shared PlcViewModel.
                    case ModuleHardwareTreeItemType.MasterEthernet:
                        CurrentConfigurationType = ConfigurationViewType.MasterEthernetView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, null, ConfigurationViewType.MasterEthernetView)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    case ModuleHardwareTreeItemType.Cpu:
                        // The view is chosen by device class. A CpuDeviceObject gives
                        // CpuSingleChannelDiscretView; any other device, including null, gives
                        // CartridgeDiscretView.
                        CurrentConfigurationType = (args.Device is CpuDeviceObject) ? ConfigurationViewType.CpuSingleChannelDiscretView : ConfigurationViewType.CartridgeDiscretView;
                        var discretInputPresenter = new DiscretInputPresenter(args.Device)
                        {
                            AttachedView = AttachedView
                        };
                        PresenterConfiguration = discretInputPresenter;

                        break;
                    // Same CpuDeviceObject test as the Cpu case, choosing between the CPU and
                    // cartridge machine views for discrete outputs.
                    case ModuleHardwareTreeItemType.MachineDiscretOutput:
                        CurrentConfigurationType = (args.Device is CpuDeviceObject) ? ConfigurationViewType.CpuSingleChannelMachineView : ConfigurationViewType.CartridgeMachineView;
                        var machineDiscretOutputPresenter = new DiscretOutputPresenter(args.Device)
                        {
                            AttachedView = AttachedView
                        };
                        PresenterConfiguration = machineDiscretOutputPresenter;
                        break;
                    // In the IoPresenter cases the order matters: CurrentConfigurationType is set
                    // first because its new value is passed to the constructor. This lets one
                    // IoPresenter class serve master inputs and outputs and attached inputs,
                    // outputs and mixed I/O.
                    case ModuleHardwareTreeItemType.InputSA:
                        CurrentConfigurationType = ConfigurationViewType.MasterInputsView;
                        var inputSAPresenter = new IoPresenter(args.Device, CurrentConfigurationType)
                        {
                            AttachedView = AttachedView
                        };
                        PresenterConfiguration = inputSAPresenter;
                        break;
                    // Attached inputs follow the InputSA pattern with AttachedInputsView.
                    case ModuleHardwareTreeItemType.InputSAADvc:
                        CurrentConfigurationType = ConfigurationViewType.AttachedInputsView;
                        var inputSAADvcPresenter = new IoPresenter(args.Device, CurrentConfigurationType)
                        {
                            AttachedView = AttachedView
                        };
                        PresenterConfiguration = inputSAADvcPresenter;
                        break;
                    case ModuleHardwareTreeItemType.OutputSAADvc:
                        CurrentConfigurationType = ConfigurationViewType.AttachedOutputsView;
                        var outputSAADvcPresenter = new IoPresenter(args.Device, CurrentConfigurationType)
                        {
                            AttachedView = AttachedView
                        };
                        PresenterConfiguration = outputSAADvcPresenter;
                        break;
                    // Mixed attached I/O uses AttachedInOutView. It is the only IoPresenter case
                    // that is neither purely input nor purely output.
                    case ModuleHardwareTreeItemType.InOutSAADvc:
                        CurrentConfigurationType = ConfigurationViewType.AttachedInOutView;
                        var inOutSAADvcPresenter = new IoPresenter(args.Device, CurrentConfigurationType)
                        {
                            AttachedView = AttachedView
                        };
                        PresenterConfiguration = inOutSAADvcPresenter;
                        break;
                    case ModuleHardwareTreeItemType.OutputSA:
                        CurrentConfigurationType = ConfigurationViewType.MasterOutputsView;
                        var outputSAPresenter = new IoPresenter(args.Device, CurrentConfigurationType)
                        {
                            AttachedView = AttachedView
                        };
                        PresenterConfiguration = outputSAPresenter;
                        break;
                    // Rule shared by the serial line cases: the catalogue entry for the project
                    // CPU's reference gives its count of built-in serial ports. A port number up
                    // to that count belongs to the CPU; a larger one belongs to a cartridge.
                    case ModuleHardwareTreeItemType.SerialLineDevice:  //can't change the left tree item, but the value is changed
                        // The catalogue service is resolved through ServiceLocator on each event.
                        // Example: a CPU catalogued with two ports keeps port 1 or 2 on the CPU
                        // and sends port 3 to the cartridge branch.
                        var serialLinePortsNumber = CatalogHelper.GetSerialLineNumber(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(CurrentProject.HardwareConfiguration.Plc.Cpu.Reference));
                        // Any port number at or below the count stays on the CPU, including 0 or a
                        // negative value. Those take the non-master branch below.
                        if (args.SerialLinePortNumber <= serialLinePortsNumber)
                        {
                            // Port 1 is the CPU's main line and uses Plc.SerialLineConfiguration.
                            // Every other CPU port uses the CPU's
                            // AdditionalSerialLineConfiguration and the machine view.
                            CurrentConfigurationType = args.SerialLinePortNumber == 1 ? ConfigurationViewType.MasterSLView : ConfigurationViewType.MachineSLView;
                            if (CurrentConfigurationType == ConfigurationViewType.MasterSLView)
                            {
                                PresenterConfiguration = new SerialLinePresenter(CurrentProject.HardwareConfiguration.Plc.Cpu, CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration,
                                                                                    args.SerialLinePortNumber)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                            else
                            {
                                // The cast requires the CPU object to be a ControllerBaseObject;
                                // otherwise it throws InvalidCastException.
                                PresenterConfiguration = new SerialLinePresenter(CurrentProject.HardwareConfiguration.Plc.Cpu, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cpu).AdditionalSerialLineConfiguration,
                                                                                    args.SerialLinePortNumber)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                        }
                        else
                        {
                            // Beyond the CPU's ports the view type is always MasterSLView,
                            // whichever cartridge is chosen and even if neither qualifies.
                            CurrentConfigurationType = ConfigurationViewType.MasterSLView;
                            // Cartridge1 is chosen when it exists, the selected device is not
                            // Cartridge2, and it has an additional serial configuration. Otherwise
                            // Cartridge2 is chosen if it exists and has one. If neither qualifies,
                            // PresenterConfiguration stays null. Example: both cartridges are
                            // configured and args.Device is Cartridge2, so the device check fails
                            // here and Cartridge2 is used.
                            if (CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null && args.Device != CurrentProject.HardwareConfiguration.Plc.Cartridge2 && ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge1).AdditionalSerialLineConfiguration != null)
                            {
                                PresenterConfiguration = new SerialLinePresenter(CurrentProject.HardwareConfiguration.Plc.Cartridge1, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge1).AdditionalSerialLineConfiguration,
                                                                                    args.SerialLinePortNumber)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                            else if (CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null && ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge2).AdditionalSerialLineConfiguration != null)
                            {
                                // Reached when Cartridge1 is absent or has no additional
                                // configuration, or when the selected device is Cartridge2.
                                PresenterConfiguration = new SerialLinePresenter(CurrentProject.HardwareConfiguration.Plc.Cartridge2, (((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge2).AdditionalSerialLineConfiguration),
                                                                                    args.SerialLinePortNumber)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                        }
                        break;
                    // Modbus slave settings for a serial port. Unlike the device case, this uses
                    // the constructor that also takes the PLC as IPhysicalResource and a Protocol.
                    case ModuleHardwareTreeItemType.SerialLineNode:   //can't change the left tree item, but the value is changed
                        // The view type is fixed before the port check, so it stays
                        // MasterOptionsSLView even when no presenter is built.
                        CurrentConfigurationType = ConfigurationViewType.MasterOptionsSLView;
                        var serialLinePortsNumber1 = CatalogHelper.GetSerialLineNumber(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(CurrentProject.HardwareConfiguration.Plc.Cpu.Reference));
                        if (args.SerialLinePortNumber <= serialLinePortsNumber1)
                        {
                            // Only CPU ports 1 and 2 are handled. Port 1 uses
                            // Plc.SerialLineConfiguration and port 2 the CPU's additional
                            // configuration. A CPU-range port of 0, or of 3 or more on a CPU
                            // cataloguing that many, matches neither case and leaves
                            // PresenterConfiguration null.
                            switch (args.SerialLinePortNumber)
                            {
                                case 1:
                                    PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration,
                                        args.SerialLinePortNumber, Protocol.ModbusSlave)
                                    {
                                        AttachedView = AttachedView
                                    };
                                    // return ends the handler. Nothing follows the outer switch,
                                    // so this has the same effect as break.
                                    return;
                                case 2:
                                    PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cpu).AdditionalSerialLineConfiguration,

                                        args.SerialLinePortNumber, Protocol.ModbusSlave)
                                    {
                                        AttachedView = AttachedView
                                    };
                                    return;
                            }
                        }
                        else
                        {
                            // Cartridge selection is the same as in the SerialLineDevice case, but
                            // with Protocol.ModbusSlave and the PLC passed first.
                            if (CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null && args.Device != CurrentProject.HardwareConfiguration.Plc.Cartridge2 && ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge1).AdditionalSerialLineConfiguration != null)
                            {
                                PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cartridge1, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge1).AdditionalSerialLineConfiguration,

                                    args.SerialLinePortNumber, Protocol.ModbusSlave)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                            else if (CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null && ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge2).AdditionalSerialLineConfiguration != null)
                            {
                                PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cartridge2, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge2).AdditionalSerialLineConfiguration,

                                    args.SerialLinePortNumber, Protocol.ModbusSlave)
                                {
                                    AttachedView = AttachedView
                                };
                            }

                        }
                        break;
                    // ASCII read/write settings. Port and cartridge selection repeat the Modbus
                    // slave case, with Protocol.AsciiReadWrite and AsciiSLView.
                    case ModuleHardwareTreeItemType.SerialLineAscii:   //can't change the left tree item, but the value is changed
                        CurrentConfigurationType = ConfigurationViewType.AsciiSLView;
                        var serialLinePortsNumber2 = CatalogHelper.GetSerialLineNumber(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(CurrentProject.HardwareConfiguration.Plc.Cpu.Reference));
                        if (args.SerialLinePortNumber <= serialLinePortsNumber2)
                        {
                            switch (args.SerialLinePortNumber)
                            {
                                case 1:
                                    PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration,
                                        args.SerialLinePortNumber, Protocol.AsciiReadWrite)
                                    {
                                        AttachedView = AttachedView
                                    };
                                    return;
                                case 2:
                                    PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cpu).AdditionalSerialLineConfiguration,

                                        args.SerialLinePortNumber, Protocol.AsciiReadWrite)
                                    {
                                        AttachedView = AttachedView
                                    };
                                    return;
                            }
                        }
                        else
                        {
                            if (CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null && args.Device != CurrentProject.HardwareConfiguration.Plc.Cartridge2 && ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge1).AdditionalSerialLineConfiguration != null)
                            {
                                PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cartridge1, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge1).AdditionalSerialLineConfiguration,

                                    args.SerialLinePortNumber, Protocol.AsciiReadWrite)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                            else if (CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null && ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge2).AdditionalSerialLineConfiguration != null)
                            {
                                PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cartridge2, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge2).AdditionalSerialLineConfiguration,
                                    args.SerialLinePortNumber, Protocol.AsciiReadWrite)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                        }
                        break;
                    // Modbus TCP reuses SerialLinePresenter with the CPU, the main
                    // Plc.SerialLineConfiguration and Protocol.Tcp. No catalogue port check is
                    // made, and args.SerialLinePortNumber is passed through unchanged.
                    case ModuleHardwareTreeItemType.ModbusTcp:
                        CurrentConfigurationType = ConfigurationViewType.ModbusTcpView;
                        PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration,
                                    args.SerialLinePortNumber, Protocol.Tcp)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    // I/O scanner settings. Port and cartridge rules are the same as in the Modbus
                    // slave case, with Protocol.ModbusIoScanner and IoScannerSLView.
                    case ModuleHardwareTreeItemType.SerialLineIoScanner:   //can't change the left tree item, but the value is changed
                        CurrentConfigurationType = ConfigurationViewType.IoScannerSLView;
                        var serialLinePortsNumber3 = CatalogHelper.GetSerialLineNumber(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(CurrentProject.HardwareConfiguration.Plc.Cpu.Reference));
                        if (args.SerialLinePortNumber <= serialLinePortsNumber3)
                        {
                            switch (args.SerialLinePortNumber)
                            {
                                case 1:
                                    PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration,
                                        args.SerialLinePortNumber, Protocol.ModbusIoScanner)
                                    {
                                        AttachedView = AttachedView
                                    };
                                    return;
                                case 2:
                                    PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cpu, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cpu).AdditionalSerialLineConfiguration,
                                        args.SerialLinePortNumber, Protocol.ModbusIoScanner)
                                    {
                                        AttachedView = AttachedView
                                    };
                                    return;
                            }
                        }
                        else
                        {
                            if (CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null && args.Device != CurrentProject.HardwareConfiguration.Plc.Cartridge2 && ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge1).AdditionalSerialLineConfiguration != null)
                            {
                                PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cartridge1, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge1).AdditionalSerialLineConfiguration,
                                    args.SerialLinePortNumber, Protocol.ModbusIoScanner)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                            else if (CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null && ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge2).AdditionalSerialLineConfiguration != null)
                            {
                                PresenterConfiguration = new SerialLinePresenter((IPhysicalResource)CurrentProject.HardwareConfiguration.Plc, CurrentProject.HardwareConfiguration.Plc.Cartridge2, ((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cartridge2).AdditionalSerialLineConfiguration,
                                    args.SerialLinePortNumber, Protocol.ModbusIoScanner)
                                {
                                    AttachedView = AttachedView
                                };
                            }
                        }
                        break;
                    // The counter and pulse train presenters always take the project CPU, not
                    // args.Device, so the selected device has no effect on them.
                    case ModuleHardwareTreeItemType.HighSpeedCounter:
                        CurrentConfigurationType = ConfigurationViewType.HighSpeedCounterView;
                        PresenterConfiguration = new HighSpeedCountersPresenter(CurrentProject.HardwareConfiguration.Plc.Cpu)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    case ModuleHardwareTreeItemType.PulseTrainOutput:
                        CurrentConfigurationType = ConfigurationViewType.PulseTrainOutputView;
                        PresenterConfiguration = new PulseTrainOutputPresenter(CurrentProject.HardwareConfiguration.Plc.Cpu)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    // Device selection, expansion and modem items all use DevicePresenter on the
                    // shared PlcViewModel and args.Device. They differ only in the view type
                    // passed.
                    case ModuleHardwareTreeItemType.DeviceSelectionNameNode:
                        CurrentConfigurationType = ConfigurationViewType.ExpansionView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, args.Device, ConfigurationViewType.ExpansionView)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    // The consumption view is built from the shared PlcViewModel alone.
                    case ModuleHardwareTreeItemType.MenuConfiguration:
                        CurrentConfigurationType = ConfigurationViewType.ConsumptionView;
                        PresenterConfiguration = new ConsumptionPresenter(_hardwareConfigurationPresenter.PlcViewModel)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    // The three Ethernet items share EthernetPresenter but pass different parts of
                    // the CPU's EthernetConfiguration: the whole configuration, its
                    // EthernetIpEntity, or its ModbusTcpSlave. Each needs the CPU to be a
                    // ControllerBaseObject.
                    case ModuleHardwareTreeItemType.Ethernet:
                        CurrentConfigurationType = ConfigurationViewType.EthernetView;
                        PresenterConfiguration = new EthernetPresenter(((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cpu).EthernetConfiguration)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    case ModuleHardwareTreeItemType.EthernetIp:
                        CurrentConfigurationType = ConfigurationViewType.EthernetIpView;
                        PresenterConfiguration = new EthernetPresenter(((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cpu).EthernetConfiguration.EthernetIpEntity)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    // Differs from ModbusTcp: this item goes to EthernetPresenter with the slave
                    // settings and ModbusTcpSlaveView instead of SerialLinePresenter.
                    case ModuleHardwareTreeItemType.ModbusTcp1:
                        CurrentConfigurationType = ConfigurationViewType.ModbusTcpSlaveView;
                        PresenterConfiguration = new EthernetPresenter(((ControllerBaseObject)CurrentProject.HardwareConfiguration.Plc.Cpu).EthernetConfiguration.ModbusTcpSlave)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    case ModuleHardwareTreeItemType.ExpansionName:
                        CurrentConfigurationType = ConfigurationViewType.ExpansionElementView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, args.Device, ConfigurationViewType.ExpansionElementView)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    case ModuleHardwareTreeItemType.ModemName:
                        CurrentConfigurationType = ConfigurationViewType.ModemElementView;
                        PresenterConfiguration = new DevicePresenter(_hardwareConfigurationPresenter.PlcViewModel, args.Device, ConfigurationViewType.ModemElementView)
                        {
                            AttachedView = AttachedView
                        };
                        break;
                    default:
                        // Thrown for any item type not listed. By then the old presenter is
                        // released and PresenterConfiguration is null, while
                        // CurrentConfigurationType keeps its previous value.
                        throw new ArgumentOutOfRangeException();
                }
            }
            
        }

      
        /// <summary>
        /// Passes key events straight to the hardware configuration presenter; the detail presenter
        /// does not receive them here.
        /// </summary>
        public void ExternKeyCommand(KeyEventArgs e)
        {
            _hardwareConfigurationPresenter.ExternKeyCommand(e);
        }

        /// <summary>
        /// Gives this presenter and the hardware configuration presenter the same view. The current
        /// detail presenter is not updated; only presenters built by later change events copy the
        /// new AttachedView, and the save question needs it to be non-null.
        /// </summary>
        public void SetAttachedView(IModuleEditorView editorView)
        {
            AttachedView = editorView;
            _hardwareConfigurationPresenter.AttachedView = editorView;
        }
    }
}
