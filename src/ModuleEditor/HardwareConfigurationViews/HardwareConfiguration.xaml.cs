/*
 * Drives the WPF view of a PLC hardware configuration. The view shows a CPU, two cartridge slots
 * and a row of extension modules, and lets the user change it by drag and drop, keyboard and
 * mouse. Every position is an integer code: -1 for the CPU, 100 and 200 for the first and second
 * cartridge slots, and 0 to Extensions.Count - 1 for the modules. The presenter comes from the
 * DataContext. Handlers write the dragged device and one of these position codes into its
 * DraggedDevice and DragOverPosition properties. They then run presenter commands with a null
 * parameter and call PublishSelectionChange so other views follow the new selection. Mouse drops
 * go through the slot handlers into DropElement, which hands off to DropCpu, DropCartridge or
 * DropExtension. Presenter property changes drive the green highlight on the CPU's sub-area
 * borders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.HardwareConfigurationViews
{
    /// <summary>
    /// Graphical representation of the current module configuration
    /// </summary>
    public partial class HardwareConfiguration : DragableFromCatalogueUserControl
    {
        #region Private Fields

        /// <summary>
        /// Assigned only in OnDataContextChanged; most handlers use it without a null test, so they
        /// assume a presenter DataContext has already arrived, and only ShowErrorsClick checks it.
        /// </summary>
        private HardwareConfigurationPresenter _hardwareConfigurationPresenter;
        /// <summary>
        /// Lets ModuleEditorViewLoaded publish the selection only on the first Loaded event, since
        /// WPF raises Loaded again whenever the control is re-attached to a visual tree.
        /// </summary>
        private bool _firstLoad;
        
        #endregion
    
        #region Constructors

        /// <summary>
        /// HardwareConfiguration constructor
        /// </summary>
        public HardwareConfiguration()
        {
            InitializeComponent();
            // Allows the control itself to take keyboard focus, which the Focus() call in
            // AskReplaceConfirmation uses to pull focus back after a modal dialog.
            Focusable = true;

            //initialize drag context
            InitializeDragAndDrop(50, 20, 0, 30);
            // Raised by the base class with a catalog reference string in e.Item; that string is
            // classified below as a CPU, a cartridge or an extension module.
            KeyBoardDragStartEvent += ModuleEditorKeyBoardDragStartEvent;
            // The presenter is not available at construction time, so it is captured when the
            // DataContext is set.
            DataContextChanged += OnDataContextChanged;
            //Register on Loaded event to publish current selection when the configuration view is loaded
            Loaded += ModuleEditorViewLoaded;
            _firstLoad = true;
        }

        /// <summary>
        /// Keeps the previous presenter in the field when the new DataContext is not a
        /// HardwareConfigurationPresenter, for example when it becomes null.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var presenter = e.NewValue as HardwareConfigurationPresenter;
            if (presenter != null)
            {
                _hardwareConfigurationPresenter = presenter;
                _hardwareConfigurationPresenter.PropertyChanged += HardwareConfigurationPresenterPropertyChanged;
            }
        }

        /// <summary>
        /// Keeps the CPU sub-area highlight in step with the presenter. A change of SelectedIndex
        /// away from -1 clears the highlight. A change of CurrentConfigurationType highlights the
        /// border of the matching sub-area, or clears all of them for types with no border of their
        /// own.
        /// </summary>
        private void HardwareConfigurationPresenterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Manage cpu selection
            if (e.PropertyName == "SelectedIndex" && _hardwareConfigurationPresenter.SelectedIndex != -1)
            {
                // SelectedIndex other than -1 means a cartridge or module is selected, so no CPU
                // sub-area may stay highlighted; passing null spares no border.
                CleanCpuBorderStyle(null);
            }

            if (e.PropertyName == "CurrentConfigurationType")
            {
                // Check current configuration type 
                switch (_hardwareConfigurationPresenter.CurrentConfigurationType)
                {
                    case ConfigurationViewType.Cpu:
                        // A Cpu type while the CPU itself is the selection (-1) clears every
                        // sub-area highlight, so the CPU as a whole is shown without a single part
                        // marked.
                        if (_hardwareConfigurationPresenter.SelectedIndex == -1)
                        {
                            CleanCpuBorderStyle(null);
                        }
                        break;

                    case ConfigurationViewType.AnalogInput:
                        SetBorderStyleOnSelection(AnaInBorder);
                        break;

                    case ConfigurationViewType.DigitalInput:
                        SetBorderStyleOnSelection(DigiInBorder);
                        break;

                    case ConfigurationViewType.DigitalOutput:
                        SetBorderStyleOnSelection(DigiOutBorder);
                        break;

                    case ConfigurationViewType.Ethernet:
                    // All three Ethernet-related types share the single Ethernet border.
                    case ConfigurationViewType.EthernetPort:
                    case ConfigurationViewType.EthernetService:
                        SetBorderStyleOnSelection(EthernetBorder);
                        break;

                    case ConfigurationViewType.SerialLine1:
                        // The first serial line is highlighted only while the CPU is selected
                        // (-1); with a cartridge or module selected the borders are left as they
                        // are.
                        if (_hardwareConfigurationPresenter.SelectedIndex == -1)
                        {
                            SetBorderStyleOnSelection(Sl1Border);
                        }
                        break;

                    case ConfigurationViewType.SerialLine2:
                        SetBorderStyleOnSelection(Sl2Border);
                        break;

                    case ConfigurationViewType.CpuService:
                        // Service types have no border of their own in this view, so every
                        // sub-area highlight is removed, as in the default branch.
                        CleanCpuBorderStyle(null);
                        break;

                    case ConfigurationViewType.SerialLine1Service:
                        CleanCpuBorderStyle(null);
                        break;

                    case ConfigurationViewType.SerialLine2Service:
                        CleanCpuBorderStyle(null);
                        break;

                    default:
                        CleanCpuBorderStyle(null);
                        break;
                }
            }
        }

        #endregion

        #region Private Methods

        private void ModuleEditorViewLoaded(object sender, RoutedEventArgs e)
        {
            // Resetting the flag before publishing means a re-entrant or later Loaded event cannot
            // publish a second time.
            if (_firstLoad)
            {
                _firstLoad = false;
                // Tells the other views which item is selected once the view is first shown.
                _hardwareConfigurationPresenter.PublishSelectionChange();
            }
        }

        private void ModuleEditorKeyBoardDragStartEvent(object sender, JaldeMex.CustomerSoftware.Pace.ShellToolkit.Extensions.EventArgs<string> e)
        {
            // With configuration editing disabled, a keyboard drag changes nothing.
            if (_hardwareConfigurationPresenter.ApplicationContext.CanEditConfiguration == false) return;

            if (_hardwareConfigurationPresenter.IsCpu(e.Item))
            {
                // -1 is the CPU position code that the presenter's commands read from
                // DragOverPosition.
                _hardwareConfigurationPresenter.DraggedDevice = new CpuDeviceObject { Reference = e.Item };
                _hardwareConfigurationPresenter.DragOverPosition = -1;
                // If the new dragged element is not the same as the current configuration
                if (AskReplaceConfirmation(_hardwareConfigurationPresenter.DraggedDevice.Reference, _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference, true) &&
                    _hardwareConfigurationPresenter.DraggedDevice.Reference.Equals(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference) == false)
                {
                    // The confirmation dialog is evaluated before the reference comparison, so it
                    // is shown even when the chosen CPU has the same reference as the current one.
                    // The replacement runs only when the user presses Ok and the references
                    // differ.
                    _hardwareConfigurationPresenter.ReplaceCpuCommand.Execute(null);
                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
            }
            else if (_hardwareConfigurationPresenter.IsCartridge(e.Item))
            {
                // The slot is not chosen by the user here; the lines below derive it from the
                // current configuration.
                _hardwareConfigurationPresenter.DraggedDevice = new CartridgeObject { Reference = e.Item };

                // Manage drag over position on first cartridge or second cartridget regarding current configuration
                _hardwareConfigurationPresenter.DragOverPosition = (Cartridge2SlotRect == sender) ? 200 : 100;
                // Example: with Cartridge1 present and a CPU whose MaxCartridge is 2, the
                // cartridge goes to slot 200. With Cartridge1 null, or with MaxCartridge 1, it
                // goes to slot 100, which may replace the existing first cartridge.
                if (_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null &&
                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.MaxCartridge > 1)
                {
                    _hardwareConfigurationPresenter.DragOverPosition = 200;
                }
                else
                {
                    _hardwareConfigurationPresenter.DragOverPosition = 100;
                }

                // Stays true when the target slot is empty or its cartridge has no reference, so
                // the cartridge is placed without asking.
                var replaceOk = true;
                if (_hardwareConfigurationPresenter.DragOverPosition == 200 &&
                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null &&
                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2.Reference != null)
                {
                    // The trailing true selects the cartridge wording of the dialog; false for
                    // isCpu keeps the CPU wording out.
                    replaceOk = AskReplaceConfirmation(_hardwareConfigurationPresenter.DraggedDevice.Reference,
                                                  _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2.Reference, false, true);
                }

                if (_hardwareConfigurationPresenter.DragOverPosition == 100 &&
                        _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null &&
                        _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1.Reference != null)
                {
                    replaceOk = AskReplaceConfirmation(_hardwareConfigurationPresenter.DraggedDevice.Reference,
                                          _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1.Reference, false, true);
                }

                if (replaceOk)
                {
                    // PlaceCartridgeCommand reads DraggedDevice and DragOverPosition set above, so
                    // both must be assigned before it runs.
                    _hardwareConfigurationPresenter.PlaceCartridgeCommand.Execute(null);
                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
            }
            else
            {
                // Any reference that is neither a CPU nor a cartridge is treated as an extension
                // module and appended at the end. Example: with 3 extensions, DragOverPosition
                // becomes 3, one past the last index 0 to 2.
                _hardwareConfigurationPresenter.DraggedDevice = new ModuleExtensionObject { Reference = e.Item };
                _hardwareConfigurationPresenter.DragOverPosition = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Extensions.Count;
                // Unlike the CPU and cartridge branches, no confirmation is asked; the add happens
                // only if the presenter allows it.
                if (_hardwareConfigurationPresenter.AddExtensionCommandCanExecute())
                {
                    _hardwareConfigurationPresenter.AddExtensionCommandExecute();
                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
            }
        }

        /// <summary>
        /// Starts a mouse drag of the selected device; MoveSelectedItem calls it only while the
        /// left button is pressed.
        /// </summary>
        private void MouseDownMethode(object sender, MouseEventArgs e)
        {
            //no item has been clicked - or item clicked has not been fully initialized 
            var selectedControl = sender as FrameworkElement;
            // SelectedIndex -1 is the CPU, so the CPU is never dragged from here; cartridges (100,
            // 200) and modules (0 and up) can be.
            if (_hardwareConfigurationPresenter.SelectedIndex >= 0 && selectedControl != null)
            {
                //Set the drag adorner
                var controlWidth = Convert.ToDouble(selectedControl.GetValue(ActualWidthProperty), CultureInfo.InvariantCulture);
                // The casts to int below truncate fractional layout sizes, so a control 120.7 wide
                // is captured 120 pixels wide.
                var controlHeight = Convert.ToDouble(selectedControl.GetValue(ActualHeightProperty), CultureInfo.InvariantCulture);

                var screenShot = new Image();
                // At 96 DPI one device-independent unit maps to one pixel, so the bitmap matches
                // the control's on-screen size before it is scaled into a 60 by 60 image.
                var bmpCopied = new RenderTargetBitmap((int)controlWidth, (int)controlHeight, 96, 96, PixelFormats.Pbgra32);
                bmpCopied.Render(selectedControl);
                screenShot.Source = BitmapFrame.Create(bmpCopied);
                screenShot.Width = 60;
                screenShot.Height = 60;

                // The adorner goes on the main window content's adorner layer, so the icon can
                // follow the pointer over the whole window and not only over this control; the
                // cast assumes that content is a Visual.
                DragAndDropIconManager.Instance.SetAdorner(new DragDropDeviceAdorner(this, screenShot), AdornerLayer.GetAdornerLayer((Visual)Application.Current.MainWindow.Content), this);

                // The payload is a DraggedObject<DeviceObject>. GetDraggedObjectFromDragEventArg
                // reads it directly, and IsDraggedFromCatalog reports false for it, which marks
                // the drop as a move within the configuration.
                var hardwareDeviceViewModel = selectedControl.DataContext as HardwareDeviceViewModel<DeviceObject>;
                if (hardwareDeviceViewModel != null)
                {
                    // DragDrop.DoDragDrop blocks until the drop completes or is cancelled, so the
                    // drop handlers run before this call returns.
                    DragDrop.DoDragDrop(this, new DraggedObject<DeviceObject>(hardwareDeviceViewModel.DeviceObject), DragDropEffects.Copy);
                }
            }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            // The cursor depends on the global application context rather than the presenter's,
            // and while editing is disabled the No cursor is shown for the whole drag.
            if (SoMachineBasicContext.Instance.ApplicationContext.CanEditConfiguration)
            {
                e.UseDefaultCursors = true;
            }
            else
            {
                e.UseDefaultCursors = false;
                Mouse.SetCursor(Cursors.No);
            }
            // Marking the event handled stops WPF from applying its default cursor on top of the
            // one chosen here.
            e.Handled = true;
        }

        /// <summary>
        /// Shared handler for every drop zone. It stops the drag-over animation, leaves early when
        /// editing is disabled and gives the attached view a chance to apply pending mapping
        /// changes. It then decodes the dragged device, turns the zone into a DragOverPosition code
        /// and dispatches to the Drop method for the device kind. Example: a CPU dropped on
        /// cartridge slot 2 is redirected to a CPU replacement at -1.
        /// </summary>
        private void DropElement(object target, DragEventArgs args, SlotType slotType, bool isReplaced)
        {
            //drag and drop target object is released    
            var targetControl = target as FrameworkElement;

            //targeted drop is a drag and drop adorner or another drag and drop context exists
            if (targetControl != null)
            {
                // The Outside zone has no drag-over animation stopped here.
                if (slotType != SlotType.Outside)
                {
                    // Stop animation of dropped element
                    StopDragOverAnimations(targetControl);
                }

                if (!_hardwareConfigurationPresenter.ApplicationContext.CanEditConfiguration)
                {
                    return;
                }

                // Pending mapping edits in the attached view are handled before the configuration
                // changes under them.
                if (_hardwareConfigurationPresenter.AttachedView.IsConfigurationApplyable())
                {
                    _hardwareConfigurationPresenter.AttachedView.AskApplyMappingChanges();
                }

                // Null when the payload is neither a DraggedObject<DeviceObject> nor a
                // DraggedObject<string>; the reference test below then skips the drop.
                _hardwareConfigurationPresenter.DraggedDevice = GetDraggedObjectFromDragEventArg(args);

                // Read from the payload type, not the device: catalog drags carry a string
                // reference, internal drags carry the device object.
                var draggedFromCatalog = IsDraggedFromCatalog(args);

                switch (slotType)
                {
                    case SlotType.Cpu:
                        _hardwareConfigurationPresenter.DragOverPosition = -1;
                        break;

                    case SlotType.Cartridge1:
                        // A CPU released over a cartridge slot is treated as a CPU drop, so
                        // slotType is rewritten and the second switch takes the CPU branch.
                        if (_hardwareConfigurationPresenter.DraggedDevice is CpuDeviceObject)
                        {
                            slotType = SlotType.Cpu;
                            _hardwareConfigurationPresenter.DragOverPosition = -1;
                        }
                        else
                        {
                            _hardwareConfigurationPresenter.DragOverPosition = 100;
                        }
                        break;

                    case SlotType.Cartridge2:
                        if (_hardwareConfigurationPresenter.DraggedDevice is CpuDeviceObject)
                        {
                            slotType = SlotType.Cpu;
                            _hardwareConfigurationPresenter.DragOverPosition = -1;
                        }
                        else
                        {
                            _hardwareConfigurationPresenter.DragOverPosition = 200;
                        }
                        break;

                    case SlotType.Extension:
                        // The index of the module under the pointer, or -1 when the target's
                        // DataContext is not a module view model in the list.
                        _hardwareConfigurationPresenter.DragOverPosition = GetExtensionsIndexFromGraphicalElement(targetControl);
                        break;

                    case SlotType.Outside:
                        // For the Outside zone the position comes from the device kind. Extensions
                        // leave DragOverPosition unchanged here because DropExtension computes its
                        // own position for this zone.
                        if (_hardwareConfigurationPresenter.DraggedDevice is CpuDeviceObject)
                        {
                            _hardwareConfigurationPresenter.DragOverPosition = -1;
                        }
                        else if (_hardwareConfigurationPresenter.DraggedDevice is CartridgeObject)
                        {
                            // Same slot rule as the keyboard path: slot 200 only when a first
                            // cartridge exists and the CPU takes more than one.
                            if (_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null &&
                                _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.MaxCartridge > 1)
                            {
                                _hardwareConfigurationPresenter.DragOverPosition = 200;
                            }
                            else
                            {
                                _hardwareConfigurationPresenter.DragOverPosition = 100;
                            }
                        }
                        break;

                    default:
                        break;
                }

                // A device with a null or empty reference is ignored, with no message shown.
                if (_hardwareConfigurationPresenter.DraggedDevice != null && !String.IsNullOrEmpty(_hardwareConfigurationPresenter.DraggedDevice.Reference))
                {
                    switch (slotType)
                    {
                        case SlotType.Cpu:
                            DropCpu(draggedFromCatalog, false);
                            break;

                        case SlotType.Cartridge1:
                        case SlotType.Cartridge2:
                            DropCartridge(draggedFromCatalog, false);
                            break;

                        case SlotType.Extension:
                            DropExtension(draggedFromCatalog, isReplaced, false);
                            break;

                        case SlotType.Outside:
                            if (_hardwareConfigurationPresenter.DraggedDevice is CpuDeviceObject)
                            {
                                DropCpu(draggedFromCatalog, true);
                            }
                            else if (_hardwareConfigurationPresenter.DraggedDevice is CartridgeObject)
                            {
                                DropCartridge(draggedFromCatalog, true);
                            }
                            else if (_hardwareConfigurationPresenter.DraggedDevice is ModuleExtensionObject)
                            {
                                DropExtension(draggedFromCatalog, isReplaced, true);
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            
            // Clears the drag icon set by MouseDownMethode or the catalog drag.
            DragAndDropIconManager.Instance.RemoveAdorner();

            args.Handled = true;
            // Returns keyboard focus to the scroll area after the drop.
            scroll.Focus();
        }

        /// <summary>
        /// Replaces the CPU with the dropped one after confirmation. A device that is not a
        /// CpuDeviceObject, or a ReplaceCpuCommand that cannot execute, shows the invalid-module
        /// message instead.
        /// </summary>
        private void DropCpu(bool draggedFromCatalog, bool isInOutsideZone)
        {
            var droppedCpu = _hardwareConfigurationPresenter.DraggedDevice as CpuDeviceObject;
            if (droppedCpu != null && _hardwareConfigurationPresenter.ReplaceCpuCommand.CanExecute())
            {
                var currentCpu = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu;
                // Here the reference comparison comes first, so dropping the current CPU again
                // neither asks nor changes anything.
                if (!droppedCpu.Reference.Equals(currentCpu.Reference) &&
                    AskReplaceConfirmation(droppedCpu.Reference, currentCpu.Reference, true))
                {
                    // The backup of the Plc is taken after the user confirms and before anything
                    // in it is changed.
                    PlcHelper.CreatePlcBackup(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc);

                    // Passing null clears every CPU sub-area highlight before the CPU is swapped.
                    CleanCpuBorderStyle(null);

                    _hardwareConfigurationPresenter.ReplaceCpuCommand.Execute(null);
                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
            }
            else
            {
                MessageDialogBox.ShowDialog(LocalizationResources.dlgInvalidOperationTitle, LocalizationResources.dlgInvalidModuleMessage, String.Empty, DialogIcon.Error, DialogButtons.Ok);
            }
        }

        /// <summary>
        /// Handles an extension module drop along three paths. An Outside drop appends it, or moves
        /// it to the end. A drop with isReplaced swaps it with the module under the pointer. Any
        /// other drop inserts it next to the target. A CPU or cartridge reference gets an error
        /// message, and any other non-module reference is ignored without a message.
        /// </summary>
        private void DropExtension(bool draggedFromCatalog, bool isReplaced, bool isInOutsideZone)
        {
            if (_hardwareConfigurationPresenter.IsModule(_hardwareConfigurationPresenter.DraggedDevice.Reference))
            {
                if (isInOutsideZone)
                {
                    PlcHelper.CreatePlcBackup(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc);

                    // Example: with 4 extensions, a catalog drop gets position 4 and is appended.
                    // A moved module gets position 3, the last index, because it is already
                    // counted in the 4.
                    _hardwareConfigurationPresenter.DragOverPosition = draggedFromCatalog ? _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Extensions.Count : _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Extensions.Count - 1;
                    if (draggedFromCatalog)
                    {
                        if (_hardwareConfigurationPresenter.AddExtensionCommandCanExecute())
                        {
                            _hardwareConfigurationPresenter.AddExtensionCommandExecute();
                        }
                    }
                    else
                    {
                        if (_hardwareConfigurationPresenter.MoveExtensionCommandCanExecute())
                        {
                            _hardwareConfigurationPresenter.MoveExtensionCommandExecute();
                        }
                    }

                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
                else
                {
                    // Set by OnExtensionReplace; OnExtensionDrop and OnOutsideDrop pass false.
                    if (isReplaced)
                    {
                        // The module dropped on is the one at the drop position (the replacement moves the dragged one itself)
                        var draggedModuleExtension = _hardwareConfigurationPresenter.DraggedDevice as ModuleExtensionObject;
                        ModuleExtensionObject droppedModuleExtension = null;
                        // The bounds check leaves droppedModuleExtension null for DragOverPosition
                        // -1 or any stale index, and then nothing is replaced.
                        if (_hardwareConfigurationPresenter.DragOverPosition >= 0 &&
                            _hardwareConfigurationPresenter.DragOverPosition < _hardwareConfigurationPresenter.PlcViewModel.ModuleDeviceViewModels.Count)
                        {
                            droppedModuleExtension = _hardwareConfigurationPresenter.PlcViewModel.ModuleDeviceViewModels[_hardwareConfigurationPresenter.DragOverPosition].DeviceObject as ModuleExtensionObject;
                        }

                        // If the new dragged element is not the same as the current configuration
                        if (draggedModuleExtension != null && droppedModuleExtension != null &&
                            draggedModuleExtension.Equals(droppedModuleExtension) == false &&
                            draggedModuleExtension.Reference.Equals(droppedModuleExtension.Reference) == false &&
                            AskReplaceConfirmation(_hardwareConfigurationPresenter.DraggedDevice.Reference, droppedModuleExtension.Reference, false))
                        {
                            // The first argument is true when the dragged module comes from the
                            // configuration rather than the catalog.
                            _hardwareConfigurationPresenter.ReplaceExpansion(!draggedFromCatalog, droppedModuleExtension);
                            _hardwareConfigurationPresenter.PublishSelectionChange();
                        }
                    }
                    else
                    {
                        PlcHelper.CreatePlcBackup(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc);
                        // The new module lands after the target. Example: dropping on module 2
                        // from the catalog inserts at 3. Moving module 5 onto module 2 gives 2 <
                        // 5, so it goes to 3. Moving module 1 onto module 4 keeps position 4.
                        if (draggedFromCatalog || _hardwareConfigurationPresenter.DragOverPosition < _hardwareConfigurationPresenter.SelectedIndex)
                        {
                            _hardwareConfigurationPresenter.DragOverPosition += 1;
                        }

                        if (draggedFromCatalog)
                        {
                            if (_hardwareConfigurationPresenter.AddExtensionCommandCanExecute())
                            {
                                _hardwareConfigurationPresenter.AddExtensionCommandExecute();
                            }
                        }
                        else
                        {
                            if (_hardwareConfigurationPresenter.MoveExtensionCommandCanExecute())
                            {
                                _hardwareConfigurationPresenter.MoveExtensionCommandExecute();
                            }
                        }
                        _hardwareConfigurationPresenter.PublishSelectionChange();
                    }
                }
            }
            else
            {
                if (_hardwareConfigurationPresenter.IsCpu(_hardwareConfigurationPresenter.DraggedDevice.Reference))
                {
                    MessageDialogBox.ShowDialog(LocalizationResources.dlgInvalidOperationTitle, LocalizationResources.dlgInvalidCpuMessage, String.Empty, DialogIcon.Error, DialogButtons.Ok);
                }
                else if (_hardwareConfigurationPresenter.IsCartridge(_hardwareConfigurationPresenter.DraggedDevice.Reference))
                {
                    MessageDialogBox.ShowDialog(LocalizationResources.dlgInvalidOperationTitle, LocalizationResources.dlgInvalidCartridgeMessage, String.Empty, DialogIcon.Error, DialogButtons.Ok);
                }
            }
        }

        /// <summary>
        /// Places a cartridge after the occupant of the target slot is confirmed away. Outside
        /// drops and catalog drops use PlaceCartridgeCommand. A cartridge moved from the other slot
        /// is reassigned directly on the Plc, with its I/O addresses updated and validation
        /// refreshed. A device that is not a cartridge shows the invalid-placement message.
        /// </summary>
        private void DropCartridge(bool draggedFromCatalog, bool isInOutsideZone)
        {
            var droppedCartridge = _hardwareConfigurationPresenter.DraggedDevice as CartridgeObject;
            if (droppedCartridge != null && _hardwareConfigurationPresenter.IsCartridge(droppedCartridge.Reference))
            {
                // When PlaceCartridgeCommand cannot execute, the drop is ignored without a
                // message, also for direct moves that do not use the command.
                if (_hardwareConfigurationPresenter.PlaceCartridgeCommand.CanExecute())
                {
                    if (isInOutsideZone)
                    {
                        PlcHelper.CreatePlcBackup(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc);

                        // Stays true when the target slot is empty or its cartridge has no
                        // reference.
                        var replaceOk = true;
                        // There is a replacepopup 
                        if (_hardwareConfigurationPresenter.DragOverPosition == 200)
                        {
                            var currentDroppedCartridge = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2;
                            if (currentDroppedCartridge != null && currentDroppedCartridge.Reference != null)
                            {
                                // If the new dragged element is not the same as the current configuration
                                if (droppedCartridge.Equals(currentDroppedCartridge) == false)
                                {
                                    replaceOk = AskReplaceConfirmation(droppedCartridge.Reference, currentDroppedCartridge.Reference, false, true);
                                }
                                else
                                {
                                    // When Equals reports the dropped cartridge equal to the
                                    // occupant, the drop is cancelled without a dialog.
                                    replaceOk = false;
                                }
                            }
                        }
                        else if (_hardwareConfigurationPresenter.DragOverPosition == 100)
                        {
                            var currentDroppedCartridge = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1;
                            if (currentDroppedCartridge != null && currentDroppedCartridge.Reference != null)
                            {
                                // If the new dragged element is not the same as the current configuration
                                if (droppedCartridge.Equals(currentDroppedCartridge) == false)
                                {
                                    replaceOk = AskReplaceConfirmation(droppedCartridge.Reference, currentDroppedCartridge.Reference, false, true);
                                }
                                else
                                {
                                    replaceOk = false;
                                }
                            }
                        }

                        if (replaceOk)
                        {
                            // Cartridge is dropped in cartridge area... So place the cartridge
                            _hardwareConfigurationPresenter.PlaceCartridgeCommand.Execute(null);
                            _hardwareConfigurationPresenter.PublishSelectionChange();
                        }
                    }
                    else
                    {
                        // Cartridge is moved from one position to another... 
                        var replaceOk = true;
                        if (_hardwareConfigurationPresenter.DragOverPosition == 100)
                        {
                            var currentDroppedCartridge = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1;
                            if (currentDroppedCartridge != null && currentDroppedCartridge.Reference != null)
                            {
                                // If the new dragged element is not the same as the current configuration
                                if (droppedCartridge.Equals(currentDroppedCartridge) == false)
                                {
                                    replaceOk = AskReplaceConfirmation(droppedCartridge.Reference, currentDroppedCartridge.Reference, false, true);
                                }
                                else
                                {
                                    replaceOk = false;
                                }
                            }
                        }
                        else if (_hardwareConfigurationPresenter.DragOverPosition == 200)
                        {
                            var currentDroppedCartridge = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2;
                            if (currentDroppedCartridge != null && currentDroppedCartridge.Reference != null)
                            {
                                // If the new dragged element is not the same as the current configuration
                                if (droppedCartridge.Equals(currentDroppedCartridge) == false)
                                {
                                    replaceOk = AskReplaceConfirmation(droppedCartridge.Reference, currentDroppedCartridge.Reference, false, true);
                                }
                                else
                                {
                                    replaceOk = false;
                                }
                            }
                        }
                        if (replaceOk)
                        {
                            // A catalog cartridge goes through the command; an existing cartridge
                            // is moved by assigning the Plc slots directly below.
                            if (draggedFromCatalog)
                            {
                                _hardwareConfigurationPresenter.PlaceCartridgeCommand.Execute(null);
                            }
                            else
                            {
                                // The move assumes the cartridge came from the other slot. That
                                // slot is cleared, then its addresses are recomputed for the new
                                // slot before it is assigned. Example: dragging the slot 100
                                // cartridge to 200 leaves Cartridge1 null and Cartridge2 holding
                                // it.
                                if (_hardwareConfigurationPresenter.DragOverPosition == 200)
                                {
                                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 = null;
                                    PlcHelper.UpdateIoAddressForCartridge2(droppedCartridge);
                                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2 = droppedCartridge;                                       
                                }
                                if (_hardwareConfigurationPresenter.DragOverPosition == 100)
                                {
                                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2 = null;
                                    PlcHelper.UpdateIoAddressForCartridge1(droppedCartridge);
                                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 = droppedCartridge;
                        
                                }
                            }
                            // The selection follows the cartridge to its slot code, 100 or 200,
                            // before the change is published.
                            _hardwareConfigurationPresenter.SelectedIndex = _hardwareConfigurationPresenter.DragOverPosition;
                            _hardwareConfigurationPresenter.PublishSelectionChange();
                            // The direct slot assignment bypasses the command, so program
                            // validation and message blocks are refreshed here.
                            ServiceLocator.Current.GetInstance<IProgramValidationService>().UpdateProgramValidation();
                            PlcHelper.UpdateMessageBlocks(_hardwareConfigurationPresenter.CurrentProject);
                        }
                    }
                }
            }
            else
            {
                MessageDialogBox.ShowDialog(LocalizationResources.dlgInvalidOperationTitle, LocalizationResources.dlgInvalidPlacementOnCartridgeSlotMessage, String.Empty, DialogIcon.Error, DialogButtons.Ok);
            }
        }

        private void OnCpuDrop(object sender, DragEventArgs e)
        {
            // Stops the animation on CpuRect, which OnDragEnter started, whatever element raised
            // the drop; the true flag is read only by DropExtension.
            DropElement(sender, e, SlotType.Cpu, true);
            // Stop animation of dropped element
            StopDragOverAnimations(CpuRect);
        }

        private void OnCartridge1Drop(object sender, DragEventArgs e)
        {
            // isReplaced is true but only DropExtension reads it; slot 100 is set in DropElement.
            DropElement(sender, e, SlotType.Cartridge1, true);
        }

        private void OnCartridge2Drop(object sender, DragEventArgs e)
        {
            // Slot 200 is set in DropElement, or the drop becomes a CPU drop when a CPU is
            // dragged.
            DropElement(sender, e, SlotType.Cartridge2, true);
        }

        private void OnExtensionReplace(object sender, DragEventArgs e)
        {
            // Dropping on an existing module swaps it for the dragged one.
            DropElement(sender, e, SlotType.Extension, true);
        }

        private void OnExtensionDrop(object sender, DragEventArgs e)
        {
            // Dropping between modules inserts the dragged one after the target.
            DropElement(sender, e, SlotType.Extension, false);
        }

        private void OnOutsideDrop(object sender, DragEventArgs e)
        {
            // Drops outside every slot choose the position from the device kind and the current
            // configuration.
            DropElement(sender, e, SlotType.Outside, false);
        }

        /// <summary>
        /// Returns true without a dialog when neither flag is set, so extension replacements are
        /// never confirmed; isCpu wins over isCartridge. destRef, the current item, is the first
        /// format argument and sourceRef, the new item, the second.
        /// </summary>
        private bool AskReplaceConfirmation(string sourceRef, string destRef, bool isCpu, bool isCartridge = false)
        {
            //Message box caption
            string dialogTitle = LocalizationResources.dlgReplaceItemTitle;

            //Message box content
            string dialogInstruction;
            if (isCpu)
            {
                dialogInstruction = LocalizationResources.dlgReplaceCpuItemInstruction;
            }
            else if (isCartridge)
            {
                dialogInstruction = LocalizationResources.dlgReplaceCartridgeItemInstruction;
            }
            else
            {
                return true;
            }

            var dialogContent = String.Format(
                dialogInstruction, 
                destRef,
                sourceRef);

            var result = MessageDialogBox.ShowDialog(dialogTitle, dialogContent, String.Empty, DialogIcon.Question, DialogButtons.OkCancel);
            // Brings keyboard focus back to this control after the modal dialog closes.
            Focus();

            // Cancel, or closing the dialog any other way, counts as a refusal.
            return result == DialogButtonResult.Ok;
        }

        /// <summary>
        /// Builds a DeviceObject from the drag payload. Internal drags already carry the device.
        /// Catalog drags carry a reference string, classified in this order: CPU or brick,
        /// cartridge, and anything else as an extension module. The result is null when neither
        /// payload type is present.
        /// </summary>
        private DeviceObject GetDraggedObjectFromDragEventArg(DragEventArgs e)
        {
            DeviceObject result = null;
            if (e.Data.GetDataPresent(typeof(DraggedObject<DeviceObject>)))
            {
                result = ((DraggedObject<DeviceObject>)e.Data.GetData(typeof(DraggedObject<DeviceObject>))).Value;
            }
            else if (e.Data.GetDataPresent(typeof(DraggedObject<string>)))
            {
                var potentialCpu = (DraggedObject<string>)e.Data.GetData(typeof(DraggedObject<string>));
                if (_hardwareConfigurationPresenter.IsCpu(potentialCpu.Value) || _hardwareConfigurationPresenter.IsBrick(potentialCpu.Value))
                {
                    // Bricks are handled as CPU devices, so dropping one replaces the CPU.
                    result = new CpuDeviceObject { Reference = potentialCpu.Value };
                }
                else if (_hardwareConfigurationPresenter.IsCartridge(potentialCpu.Value))
                {
                    result = new CartridgeObject(potentialCpu.Value);
                }
                else
                {
                    result = new ModuleExtensionObject { Reference = potentialCpu.Value };
                }
            }
            return result;
        }

        private static bool IsDraggedFromCatalog(DragEventArgs e)
        {
            // A drag counts as from the catalog only by the presence of a string payload; null
            // arguments give false.
            return e != null && e.Data != null && e.Data.GetDataPresent(typeof(DraggedObject<string>));
        }

        /// <summary>
        /// Returns -1 for a null element, for a DataContext that is not a ModuleDeviceViewModel, or
        /// for a view model not in the presenter's list.
        /// </summary>
        private int GetExtensionsIndexFromGraphicalElement(FrameworkElement elementToFind)
        {
            var dragOverPosition = -1;
            if (elementToFind != null)
            {
                var moduleDeviceViewModel = elementToFind.DataContext as ModuleDeviceViewModel;
                if (moduleDeviceViewModel != null)
                {
                    dragOverPosition = _hardwareConfigurationPresenter.PlcViewModel.ModuleDeviceViewModels.IndexOf(moduleDeviceViewModel);
                }
            }
            else
            {
                this.LogInfo("GetExtensionsIndexFromGraphicalElement -> elementToFind is null");
            }
            return dragOverPosition;
        }

        private void StartDragOverAnimations(FrameworkElement target)
        {
            // Start drag over animation
            if (Resources.Contains("dragOverStartAnimationKey") && Resources["dragOverStartAnimationKey"] is Storyboard)
            {
                var dragOverStartAnimation = Resources["dragOverStartAnimationKey"] as Storyboard;
                // The storyboard runs against the given element, so its targets resolve relative
                // to that element.
                dragOverStartAnimation.Begin(target);
            }
        }

        private void StopDragOverAnimations(FrameworkElement target)
        {
            // Stop drag over animation
            if (Resources.Contains("dragOverStopAnimationKey") && Resources["dragOverStopAnimationKey"] is Storyboard)
            {
                var dragOverStopAnimation = Resources["dragOverStopAnimationKey"] as Storyboard;
                dragOverStopAnimation.Begin(target);
            }
        }
        
        // Event fired when a key is pushed while the hardware configuration panel is focused
        private void GridKeyDown(object sender, KeyEventArgs e)
        {
            // Key pushed while Ctrl pushed
            if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key != Key.LeftCtrl))
            {
                // Ctrl + Left => Move current module left
                if (e.Key == Key.Left)
                {
                    // Ctrl must be the only modifier, so Ctrl+Shift+Left is not a move; the event
                    // is left unhandled after the move.
                    if (_hardwareConfigurationPresenter.MoveLeftCommandCanExecute())
                    {
                        _hardwareConfigurationPresenter.MoveLeftCommandExecute();
                        // After the move, focus and publication follow the presenter's updated
                        // SelectedIndex.
                        SetFocusOnSelectedIndex();
                    }
                }
                // Ctrl + Right => Move current module right
                else if (e.Key == Key.Right)
                {
                    if (_hardwareConfigurationPresenter.MoveRightCommandCanExecute())
                    {
                        _hardwareConfigurationPresenter.MoveRightCommandExecute();
                        SetFocusOnSelectedIndex();
                    }
                }
            }
            // Key pushed
            else
            {
                // The items in their order: the CPU (-1), the cartridges there (100, 200), then the modules (0 to Extensions.Count - 1)
                var plc = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc;
                // -2 marks an absent cartridge and is filtered out. Example: with only Cartridge1
                // and 2 extensions the list is [-1, 100, 0, 1], and Right from 100 selects module
                // 0.
                var positions = new[] { -1, plc.Cartridge1 != null ? 100 : -2, plc.Cartridge2 != null ? 200 : -2 }.Where(p => p != -2)
                    .Concat(Enumerable.Range(0, plc.Extensions.Count)).ToList();
                // An index not in the list gives -1, so Left is ignored and Right selects
                // positions[0], the CPU.
                var current = positions.IndexOf(_hardwareConfigurationPresenter.SelectedIndex);
                // Left => Select previous item
                if (e.Key == Key.Left && current > 0)
                {
                    _hardwareConfigurationPresenter.SelectedIndex = positions[current - 1];
                    SetFocusOnSelectedIndex();
                    // Marked handled only when the selection moves, so arrows at either end keep
                    // routing.
                    e.Handled = true;
                }
                // Right => Select Next item
                else if (e.Key == Key.Right && current < positions.Count - 1)
                {
                    _hardwareConfigurationPresenter.SelectedIndex = positions[current + 1];
                    SetFocusOnSelectedIndex();
                    e.Handled = true;
                }
            }
        }

        private void SetFocusOnSelectedIndex()
        {
            // Cartridge codes map to the two slot elements, codes 0 and up to list containers, and
            // anything else to the CPU.
            if (_hardwareConfigurationPresenter.SelectedIndex == 100 || _hardwareConfigurationPresenter.SelectedIndex == 200)
            {
                (_hardwareConfigurationPresenter.SelectedIndex == 100 ? CartridgeSlot : CartridgeSlot2).Focus();
            }
            else if (_hardwareConfigurationPresenter.SelectedIndex > -1)
            {
                // ContainerFromIndex returns null while the item's container is not generated, and
                // then no element gets focus.
                var currentListBoxItem = RectListBox.ItemContainerGenerator.ContainerFromIndex(_hardwareConfigurationPresenter.SelectedIndex) as ListBoxItem;
                if (currentListBoxItem != null)
                {
                    currentListBoxItem.Focus();
                }
            }
            else
            {
                cpuModule.Focus();
            }
            // Publishes even when no element could be focused.
            _hardwareConfigurationPresenter.PublishSelectionChange();
        }

        private void SelectItemFromMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A DataContext that is not a device view model gives a null device, which
            // GetIndexFromDevice maps to -1, the CPU.
            if (sender is FrameworkElement)
            {
                var currentHardwareDevice = (sender as FrameworkElement).DataContext as HardwareDeviceViewModel<DeviceObject>;
                _hardwareConfigurationPresenter.SelectedIndex = GetIndexFromDevice(currentHardwareDevice);
                _hardwareConfigurationPresenter.PublishSelectionChange();
                CleanCpuBorderStyle(null);
            }
            // Left unhandled so the same press can also start a drag through MoveSelectedItem.
            e.Handled = false;
        }

        private void MoveSelectedItem(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                MouseDownMethode(sender, e);
            }
        }

        private int GetIndexFromDevice(HardwareDeviceViewModel<DeviceObject> deviceToSelect)
        {
            // Maps a device view model to its position code: -1 for null or the CPU, 100 and 200
            // for the cartridges, or the module's list index. A module not in the list also gives
            // -1. Any other type throws.
            if (deviceToSelect == null)
            {
                return -1;
            }
            if (deviceToSelect.Equals(_hardwareConfigurationPresenter.PlcViewModel.CpuDeviceViewModel))
            {
                return -1;
            }
            if (deviceToSelect.Equals(_hardwareConfigurationPresenter.PlcViewModel.Cartridge1DeviceViewModel))
            {
                return 100;
            }
            if (deviceToSelect.Equals(_hardwareConfigurationPresenter.PlcViewModel.Cartridge2DeviceViewModel))
            {
                return 200;
            }
            var moduleDeviceViewModel = deviceToSelect as ModuleDeviceViewModel;
            if (moduleDeviceViewModel != null)
            {
                return _hardwareConfigurationPresenter.PlcViewModel.ModuleDeviceViewModels.IndexOf(moduleDeviceViewModel);
            }
            throw new NotImplementedException(String.Format("the index of device of type {0} can not be determinated", deviceToSelect.GetType()));
        }

        private void RectangleMenuClick(object sender, RoutedEventArgs e)
        {
            // RemoveDeviceCommand acts on the presenter's current selection, which the mouse-down
            // handler has set.
            if (_hardwareConfigurationPresenter.RemoveDeviceCommand.CanExecute())
            {
                _hardwareConfigurationPresenter.RemoveDeviceCommand.Execute(null);
            }
        }

        private void RectangleMenuOpened(object sender, RoutedEventArgs e)
        {
            // Enabling is evaluated each time the menu opens, so it reflects the selection at that
            // moment.
            var currentMenu = sender as ContextMenu;
            if (currentMenu != null)
            {
                foreach (var item in currentMenu.Items)
                {
                    var currentItem = item as MenuItem;
                    if (currentItem != null)
                    {
                        currentItem.IsEnabled = _hardwareConfigurationPresenter.RemoveDeviceCommand.CanExecute();
                    }
                }
            }
        }

        private void RectangleCartridgeMenuClick(object sender, RoutedEventArgs e)
        {
            // Same removal as the module menu, reached from the cartridge context menu.
            if (_hardwareConfigurationPresenter.RemoveDeviceCommand.CanExecute())
            {
                _hardwareConfigurationPresenter.RemoveDeviceCommand.Execute(null);
            }
        }

        private void RectangleCartridgeMenuOpened(object sender, RoutedEventArgs e)
        {
            // Same enabling rule as the module menu.
            var currentMenu = sender as ContextMenu;
            if (currentMenu != null)
            {
                foreach (var item in currentMenu.Items)
                {
                    var currentItem = item as MenuItem;
                    if (currentItem != null)
                    {
                        currentItem.IsEnabled = _hardwareConfigurationPresenter.RemoveDeviceCommand.CanExecute();
                    }
                }
            }
        }

        private void ShowErrorsClick(object sender, MouseButtonEventArgs e)
        {
            // Opens the messages view only when the presenter reports a level other than Info.
            if (
                _hardwareConfigurationPresenter != null &&
                _hardwareConfigurationPresenter.MaxErrorLevel != DeviceMessageLevel.Info)
            {
                // Device is null because the messages item is not tied to one device.
                var currentConfigurationItemChangeEventArgs = new CurrentConfigurationItemChangeEventArgs
                    {
                        Type = ModuleHardwareTreeItemType.Messages,
                        Device = null
                    };

                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(
                    currentConfigurationItemChangeEventArgs);
            }
        }

        private void SelectCurrentCpu()
        {
            // Publishes the CPU as the current item only when the CPU is not already selected, so
            // repeated single clicks on its sub-areas publish once.
            if (_hardwareConfigurationPresenter.SelectedIndex != -1)
            {
                var currentConfigurationItemChangeEventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.Cpu,
                    Device = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu,
                    Sender = _hardwareConfigurationPresenter
                };
                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(currentConfigurationItemChangeEventArgs);
            }
        }

        private void SetBorderStyleOnSelection(Border currentBorder)
        {
            // SetResourceReference keeps the brush tied to the resource, so a change of the
            // resource updates the highlight.
            currentBorder.SetResourceReference(Border.BorderBrushProperty, "SEColor_SeedingGreen");
            currentBorder.BorderThickness = new Thickness(6);
            // The highlighted border is passed as the one to keep; all other sub-area borders are
            // cleared.
            CleanCpuBorderStyle(currentBorder);
        }

        public void CleanCpuBorderStyle(Border currentBorder)
        {
            // Walks every Border under CpuGrid. It skips the given border and any border that
            // contains a ModuleEditorDevice, so device outlines keep their styles. ClearValue
            // makes the others fall back to their style or template values.
            foreach (var childItem in FindVisualChildren<Border>(CpuGrid))
            {
                //HACK to clean right cpu border
                if (childItem != currentBorder)
                {
                    var cpuOn = FindVisualChildren<ModuleEditorDevice>(childItem);
                    if (cpuOn.Any() == false)
                    {
                        childItem.ClearValue(Border.BorderBrushProperty);
                        childItem.ClearValue(Border.BorderThicknessProperty);
                    }
                }
            }
        }

        private void SerialLine1RectMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A single click selects the CPU; a double click opens the serial line settings.
            if (e.ClickCount == 1)
            {
                SelectCurrentCpu();
            }
            else if (e.ClickCount == 2)
            {
                // Port number 1 tells this line apart; both serial handlers publish the
                // SerialLine1 item type.
                var currentConfigurationItemChangeEventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.SerialLine1,
                    SerialLinePortNumber = 1,
                    Sender = _hardwareConfigurationPresenter
                };
                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(
                    currentConfigurationItemChangeEventArgs);
            }
        }

        private void SerialLine2RectMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same click rule as the first serial line.
            if (e.ClickCount == 1)
            {
                SelectCurrentCpu();
            }
            else if (e.ClickCount == 2)
            {
                // Port number 2 tells the second line apart under the shared SerialLine1 item
                // type.
                var currentConfigurationItemChangeEventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.SerialLine1,
                    SerialLinePortNumber = 2,
                    Sender = _hardwareConfigurationPresenter
                };
                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(
                    currentConfigurationItemChangeEventArgs);
            }
        }

        private void AnalogInputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A single click selects the CPU; a double click opens the analog inputs with the CPU
            // as the device.
            if (e.ClickCount == 1)
            {
                SelectCurrentCpu();
            }
            else if (e.ClickCount == 2)
            {
                var currentConfigurationItemChangeEventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.AnalogInput,
                    Device = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu,
                    Sender = _hardwareConfigurationPresenter
                };
                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(
                    currentConfigurationItemChangeEventArgs);
            }
        }

        private void DigitalInputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A single click selects the CPU; a double click opens the digital inputs with the CPU
            // as the device.
            if (e.ClickCount == 1)
            {
                SelectCurrentCpu();
            }
            else if (e.ClickCount == 2)
            {
                var currentConfigurationItemChangeEventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.DigitalInput,
                    Device = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu,
                    Sender = _hardwareConfigurationPresenter
                };
                PresenterHelper.Publish< CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(
                    currentConfigurationItemChangeEventArgs);
            }
        }

        private void DigitalOutputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A single click selects the CPU; a double click opens the digital outputs with the
            // CPU as the device.
            if (e.ClickCount == 1)
            {
                SelectCurrentCpu();
            }
            else if (e.ClickCount == 2)
            {
                var currentConfigurationItemChangeEventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.DigitalOutput,
                    Device = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu,
                    Sender = _hardwareConfigurationPresenter
                };
                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(
                    currentConfigurationItemChangeEventArgs);
            }
        }

        private void EthernetRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A single click selects the CPU; a double click opens the Ethernet port with the CPU
            // as the device.
            if (e.ClickCount == 1)
            {
                SelectCurrentCpu();
            }
            else if (e.ClickCount == 2)
            {
                var currentConfigurationItemChangeEventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.EthernetPort,
                    Device = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu,
                    Sender = _hardwareConfigurationPresenter
                };
                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(
                    currentConfigurationItemChangeEventArgs);
            }
        }

        /// <summary>
        /// This method find all child elements in a visual tree.
        /// </summary>
        /// <typeparam name="T">Child element type to find</typeparam>
        /// <param name="depObj"> Started element</param>
        /// <returns>Children elements of the started element corresponding to the type T</returns>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // The walk is depth-first and lazy, so it runs as the caller enumerates. A null start
            // yields nothing. The children of a matching element are still searched, so nested
            // matches are returned after their parent.
            if (depObj != null)
            {
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    if (child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (var childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        #endregion

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // Start drag over animation
            StartDragOverAnimations(CpuRect);
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            // Stop drag over animation
            StopDragOverAnimations(CpuRect);
        }
    }
}
