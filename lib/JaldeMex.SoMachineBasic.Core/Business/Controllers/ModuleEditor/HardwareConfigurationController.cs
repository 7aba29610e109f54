using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The graphic configuration: places, replaces, moves and removes the CPU, the cartridges and the
    /// expansion modules of the current project's controller, following the catalog's rules.
    /// Positions: -1 is the CPU, 100 and 200 the cartridge slots, 0.. the expansion modules.
    /// </summary>
    public class HardwareConfigurationController : BaseController<IModuleEditorView>
    {
        #region Fields

        private const int ZoomStep = 25;
        private int _zoomLevel = 100;
        private ConfigurationViewType _currentConfigurationType;
        private int _selectedIndex = -1;
        private DeviceObject _draggedDevice;
        private int _dragOverPosition;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareConfigurationController"/> class.
        /// </summary>
        public HardwareConfigurationController()
        {
            SoMachineBasicContext.Instance.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "CurrentProject")
                {
                    this.OnCurrentProjectChanged(sender, e);
                }
            };
        }

        #region Properties

        /// <summary>
        /// Gets or sets the configuration view of the selected item.
        /// </summary>
        public ConfigurationViewType CurrentConfigurationType
        {
            get { return this._currentConfigurationType; }
            set
            {
                if (this._currentConfigurationType != value)
                {
                    this._currentConfigurationType = value;
                    this.RaisePropertyChanged("CurrentConfigurationType");
                }
            }
        }

        /// <summary>
        /// Gets the zoom of the graphic configuration, in percent.
        /// </summary>
        public int ZoomLevel
        {
            get { return this._zoomLevel; }
            private set
            {
                this._zoomLevel = value;
                this.RaisePropertyChanged("ZoomLevel");
            }
        }

        /// <summary>
        /// Gets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Gets what the application lets the user do.
        /// </summary>
        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        /// <summary>
        /// Gets the highest level of the configuration's errors: Error when a device is in error, else Info.
        /// </summary>
        public DeviceMessageLevel MaxErrorLevel
        {
            get { return new ErrorsController(this.PlcViewModel).Errors.Any() ? DeviceMessageLevel.Error : DeviceMessageLevel.Info; }
        }

        /// <summary>
        /// Gets the service holding the view of the controller.
        /// </summary>
        protected HardwareErrorManagementService HardwareErrorManagementService
        {
            get { return ServiceLocator.Current.GetInstance<HardwareErrorManagementService>(); }
        }

        /// <summary>
        /// Gets the view of the controller: devices, errors and power.
        /// </summary>
        public PlcViewModel PlcViewModel
        {
            get { return this.HardwareErrorManagementService.PlcViewModel; }
        }

        /// <summary>
        /// Gets or sets the selected position.
        /// </summary>
        public int SelectedIndex
        {
            get { return this._selectedIndex; }
            set
            {
                if (this._selectedIndex != value)
                {
                    this._selectedIndex = value;
                    this.RaisePropertyChanged("SelectedIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets the device being dropped.
        /// </summary>
        public DeviceObject DraggedDevice
        {
            get { return this._draggedDevice; }
            set { this._draggedDevice = value; }
        }

        /// <summary>
        /// Gets or sets the position the device is dropped on.
        /// </summary>
        public int DragOverPosition
        {
            get { return this._dragOverPosition; }
            set { this._dragOverPosition = value; }
        }

        private Plc Plc
        {
            get { return this.CurrentProject.HardwareConfiguration.Plc; }
        }

        private static ICatalogueService Catalogue
        {
            get { return ServiceLocator.Current.GetInstance<ICatalogueService>(); }
        }

        #endregion

        #region Project and zoom

        /// <summary>
        /// Called when another project becomes the current one: shows its controller.
        /// </summary>
        protected virtual void OnCurrentProjectChanged(object sender, EventArgs args)
        {
            this.SelectedIndex = -1;
        }

        /// <summary>
        /// Called when the current project was loaded again.
        /// </summary>
        protected virtual void OnCurrentProjectReloaded(object sender, ProjectLoadedEventArgs args)
        {
            this.SelectedIndex = -1;
        }

        /// <summary>
        /// Tells whether the configuration can be drawn bigger (up to 200 %).
        /// </summary>
        public bool ZoomInCommandCanExcecute()
        {
            return this.ZoomLevel < 200;
        }

        /// <summary>
        /// Draws the configuration one step bigger.
        /// </summary>
        public void ZoomInCommandExcecute()
        {
            this.ZoomLevel += ZoomStep;
        }

        /// <summary>
        /// Tells whether the configuration can be drawn smaller (down to 50 %).
        /// </summary>
        public bool ZoomOutCommandCanExcecute()
        {
            return this.ZoomLevel > 50;
        }

        /// <summary>
        /// Draws the configuration one step smaller.
        /// </summary>
        public void ZoomOutCommandExcecute()
        {
            this.ZoomLevel -= ZoomStep;
        }

        #endregion

        #region Catalog questions

        /// <summary>
        /// Tells whether a reference is a CPU of the catalog.
        /// </summary>
        public bool IsCpu(string reference)
        {
            return IsCategory(reference, DeviceCategory.Cpu);
        }

        /// <summary>
        /// Tells whether a reference is a cartridge of the catalog.
        /// </summary>
        public bool IsCartridge(string reference)
        {
            return IsCategory(reference, DeviceCategory.Cartridge);
        }

        /// <summary>
        /// Tells whether a reference is a CPU of the catalog with its own I/O (a brick).
        /// </summary>
        public bool IsBrick(string reference)
        {
            var item = Catalogue.GetCatalogueItem(reference);
            return item != null && item.Category == DeviceCategory.Cpu && item.GetInt(DetailFields.digitalinputs) > 0;
        }

        /// <summary>
        /// Tells whether a reference is an expansion module of the catalog.
        /// </summary>
        public bool IsModule(string reference)
        {
            return IsCategory(reference, DeviceCategory.Module);
        }

        #endregion

        #region CPU

        /// <summary>
        /// Tells whether the dragged device can replace the CPU.
        /// </summary>
        public bool ReplaceCpuCommandCanExecute()
        {
            return this.DraggedDevice is CpuDeviceObject && this.IsCpu(this.DraggedDevice.Reference);
        }

        /// <summary>
        /// Replaces the CPU by the dragged one. Modules the new CPU does not take stop the change;
        /// cartridges and modules past its slots are removed once the user agrees. The new CPU keeps
        /// what the user answers to keep (all when no view asks): the configuration of the I/O of
        /// the same address, the Ethernet and the additional serial line; their symbols and comments.
        /// </summary>
        public void ReplaceCpuCommandExecute()
        {
            var cpu = Catalogue.GetCatalogueItem(this.DraggedDevice.Reference);
            var families = AcceptedFamilies(cpu);
            var uncompatible = this.Plc.Extensions.Where(m => !families.Contains(Family(m))).Select(m => m.Reference).ToList();
            if (uncompatible.Any())
            {
                this.AttachedView.DisplayUncompatibleExpansion(cpu.Reference, uncompatible);
                return;
            }

            var maxCartridge = cpu.GetInt(DetailFields.maxcartridge);
            var maxExpansion = cpu.GetInt(DetailFields.maxexpansion);
            var conflicts = new List<string>();
            if (this.Plc.Cartridge1 != null && maxCartridge < 1)
            {
                conflicts.Add(this.Plc.Cartridge1.Reference);
            }

            if (this.Plc.Cartridge2 != null && maxCartridge < 2)
            {
                conflicts.Add(this.Plc.Cartridge2.Reference);
            }

            conflicts.AddRange(this.Plc.Extensions.Skip(maxExpansion).Select(m => m.Reference));
            if (conflicts.Any() && !this.AttachedView.DisplayConflictList(conflicts))
            {
                return;
            }

            var keep = ConversionType.Configuration | ConversionType.SymbolAndComment;
            if (this.AttachedView != null)
            {
                try
                {
                    keep = this.AttachedView.AskKeepConfigurationSymbolAndComment(keep);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
            }

            if (maxCartridge < 2)
            {
                this.Plc.Cartridge2 = null;
            }

            if (maxCartridge < 1)
            {
                this.Plc.Cartridge1 = null;
            }

            while (this.Plc.Extensions.Count > maxExpansion)
            {
                this.Plc.Extensions.RemoveAt(this.Plc.Extensions.Count - 1);
            }

            var newCpu = Create<CpuDeviceObject>(cpu.Reference, 0, 0);
            newCpu.AttachSymbolStore(this.CurrentProject.SoftwareConfiguration.Symbols);
            Keep(this.Plc.Cpu, newCpu, keep);
            this.Plc.Cpu = newCpu;
            this.SelectedIndex = -1;
        }

        private void Keep(CpuDeviceObject oldCpu, CpuDeviceObject newCpu, ConversionType keep)
        {
            var configuration = (keep & ConversionType.Configuration) == ConversionType.Configuration;
            this.KeepObjects(oldCpu, newCpu, keep);
            if (configuration && oldCpu.EthernetConfiguration != null && newCpu.EthernetConfiguration != null)
            {
                newCpu.EthernetConfiguration = oldCpu.EthernetConfiguration;
            }

            if (configuration && oldCpu.AdditionalSerialLineConfiguration != null && newCpu.AdditionalSerialLineConfiguration != null)
            {
                newCpu.AdditionalSerialLineConfiguration = oldCpu.AdditionalSerialLineConfiguration;
            }
        }

        private static IEnumerable<Entities.PLCObjects.BasePlcObject> Objects(DeviceObject device)
        {
            return device.DigitalInputs.Cast<Entities.PLCObjects.BasePlcObject>().Concat(device.DigitalOutputs).Concat(device.AnalogInputs)
                .Concat(device.AnalogOutputs).Concat(device.HighSpeedCounters).Concat(device.PulseTrainOutputs);
        }

        /// <summary>
        /// Creates the CPU a new project starts with: the preferred one when the catalog has that CPU,
        /// else the catalog's first CPU.
        /// </summary>
        /// <param name="preferredReference">The reference of the preferred CPU (the system settings' choice).</param>
        public static CpuDeviceObject CreateNewProjectCpu(string preferredReference)
        {
            var cpu = Catalogue.GetCatalogueItem(preferredReference);
            if (cpu == null || cpu.Category != DeviceCategory.Cpu)
            {
                cpu = Catalogue.GetCatalogueItems().First(d => d.Category == DeviceCategory.Cpu);
            }

            return Create<CpuDeviceObject>(cpu.Reference, 0, 0);
        }

        #endregion

        #region Cartridges

        /// <summary>
        /// Tells whether the dragged cartridge fits the slot it is dropped on.
        /// </summary>
        public bool PlaceCartridgeCommandCanExecute()
        {
            return this.DraggedDevice is CartridgeObject && this.IsCartridge(this.DraggedDevice.Reference)
                   && ((this.DragOverPosition == 100 && this.Plc.Cpu.MaxCartridge >= 1)
                       || (this.DragOverPosition == 200 && this.Plc.Cpu.MaxCartridge >= 2));
        }

        /// <summary>
        /// Places the dragged cartridge in its slot, in place of the one there.
        /// </summary>
        public void PlaceCartridgeCommandExecute()
        {
            var cartridge = Create<CartridgeObject>(this.DraggedDevice.Reference, 0, this.DragOverPosition);
            cartridge.AttachSymbolStore(this.CurrentProject.SoftwareConfiguration.Symbols);
            if (this.DragOverPosition == 100)
            {
                this.Plc.Cartridge1 = cartridge;
            }
            else
            {
                this.Plc.Cartridge2 = cartridge;
            }

            this.SelectedIndex = this.DragOverPosition;
        }

        #endregion

        #region Expansion modules

        /// <summary>
        /// Tells whether the dragged module can be added: a module the CPU takes, with room on the bus.
        /// </summary>
        public bool AddExtensionCommandCanExecute()
        {
            return this.DraggedDevice is ModuleExtensionObject && this.IsModule(this.DraggedDevice.Reference)
                   && this.IsTakenByCpu(this.DraggedDevice.Reference)
                   && this.Plc.Extensions.Count < this.CpuValue(DetailFields.maxexpansion);
        }

        /// <summary>
        /// Adds the dragged module at the drop position and selects it.
        /// </summary>
        public void AddExtensionCommandExecute()
        {
            var position = Math.Max(0, Math.Min(this.DragOverPosition, this.Plc.Extensions.Count));
            this.Plc.Extensions.Insert(position, Create<ModuleExtensionObject>(this.DraggedDevice.Reference, 0, 0));
            this.AddressModules();
            this.SelectedIndex = position;
        }

        /// <summary>
        /// Tells whether the selected module can move to the drop position.
        /// </summary>
        public bool MoveExtensionCommandCanExecute()
        {
            return this.IsExtensionPosition(this.SelectedIndex) && this.IsExtensionPosition(this.DragOverPosition)
                   && this.SelectedIndex != this.DragOverPosition;
        }

        /// <summary>
        /// Moves the selected module to the drop position.
        /// </summary>
        public void MoveExtensionCommandExecute()
        {
            this.Plc.Extensions.Move(this.SelectedIndex, this.DragOverPosition);
            this.AddressModules();
            this.SelectedIndex = this.DragOverPosition;
        }

        /// <summary>
        /// Tells whether the dragged module can replace the module at the drop position.
        /// </summary>
        public bool ReplaceExtensionCommandCanExecute()
        {
            return this.DraggedDevice is ModuleExtensionObject && this.IsModule(this.DraggedDevice.Reference)
                   && this.IsTakenByCpu(this.DraggedDevice.Reference) && this.IsExtensionPosition(this.DragOverPosition);
        }

        /// <summary>
        /// Replaces the module at the drop position by the dragged one.
        /// </summary>
        public void ReplaceExtensionCommandExecute()
        {
            this.Plc.Extensions[this.DragOverPosition] = Create<ModuleExtensionObject>(this.DraggedDevice.Reference, 0, 0);
            this.AddressModules();
            this.SelectedIndex = this.DragOverPosition;
        }

        /// <summary>
        /// Replaces a module of the configuration by the dragged one; a module moved from the
        /// configuration leaves its former place. A module of the catalog keeps what the user answers to
        /// keep (all when no view asks) of the replaced module's I/O of the same kind and address: their
        /// configuration, their symbols and comments. When it can keep none, the user agrees first to lose
        /// the configuration; then to lose the symbols and comments of the I/O it cannot keep.
        /// </summary>
        /// <param name="isMoved">Whether the dragged module comes from the configuration.</param>
        /// <param name="replaced">The module replaced.</param>
        public void ReplaceExpansion(bool isMoved, ModuleExtensionObject replaced)
        {
            var position = this.Plc.Extensions.IndexOf(replaced);
            if (position < 0 || !this.IsTakenByCpu(this.DraggedDevice.Reference))
            {
                return;
            }

            replaced.AttachSymbolStore(this.CurrentProject.SoftwareConfiguration.Symbols);
            var module = isMoved ? null : Create<ModuleExtensionObject>(this.DraggedDevice.Reference, position + 1, 0);
            var keys = isMoved ? new List<string>() : Objects(module).Select(Key).ToList();
            var kept = Objects(replaced).Where(o => keys.Contains(Key(o))).ToList();
            var keep = kept.Any() ? ConversionType.Configuration | ConversionType.SymbolAndComment : ConversionType.None;
            if (this.AttachedView != null)
            {
                try
                {
                    if (keep != ConversionType.None)
                    {
                        keep = this.AttachedView.AskKeepConfigurationSymbolAndComment(keep);
                    }
                    else if (!this.AttachedView.AskReplaceModuleLoosingConfigurationConfirmation(replaced.Reference, this.DraggedDevice.Reference))
                    {
                        return;
                    }
                }
                catch (OperationCanceledException)
                {
                    return;
                }

                if (Objects(replaced).Except(kept).Any(o => !string.IsNullOrEmpty(o.Symbol) || !string.IsNullOrEmpty(o.Comment))
                    && !this.AttachedView.AskReplaceModuleLoosingSymbolOrCommentConfirmation(replaced.Reference, this.DraggedDevice.Reference))
                {
                    return;
                }
            }

            this.KeepObjects(replaced, isMoved ? this.DraggedDevice : module, keep);
            if (isMoved)
            {
                this.Plc.Extensions.Remove((ModuleExtensionObject)this.DraggedDevice);
                position = this.Plc.Extensions.IndexOf(replaced);
                this.Plc.Extensions[position] = (ModuleExtensionObject)this.DraggedDevice;
            }
            else
            {
                this.Plc.Extensions[position] = module;
            }

            this.AddressModules();

            this.SelectedIndex = position;
        }

        /// <summary>
        /// Gives the I/O of a new module what it keeps of the I/O of the same kind and address of the module it replaces;
        /// the symbols and comments it does not keep leave the project's store, where the new I/O would find them.
        /// </summary>
        private void KeepObjects(DeviceObject oldDevice, DeviceObject newDevice, ConversionType keep)
        {
            var configuration = (keep & ConversionType.Configuration) == ConversionType.Configuration;
            var symbols = (keep & ConversionType.SymbolAndComment) == ConversionType.SymbolAndComment;
            oldDevice.AttachSymbolStore(this.CurrentProject.SoftwareConfiguration.Symbols);
            var pairs = Objects(oldDevice).Join(Objects(newDevice), Key, Key, (o, n) => new { o, n }).ToList();
            foreach (var lost in Objects(oldDevice).Where(o => !symbols || pairs.All(p => p.o != o)).ToList())
            {
                lost.Symbol = string.Empty;
                lost.Comment = string.Empty;
            }

            foreach (var pair in pairs)
            {
                var symbol = symbols ? pair.o.Symbol : pair.n.Symbol;
                var comment = symbols ? pair.o.Comment : pair.n.Comment;
                if (configuration)
                {
                    pair.n.CopyValuesFrom(pair.o);
                }

                pair.n.Symbol = symbol;
                pair.n.Comment = comment;
            }
        }

        private static string Key(Entities.PLCObjects.BasePlcObject plcObject)
        {
            return plcObject.GetType().Name + plcObject.Address;
        }

        /// <summary>
        /// Tells whether the selected module can move one place to the left.
        /// </summary>
        public bool MoveLeftCommandCanExecute()
        {
            return this.IsExtensionPosition(this.SelectedIndex) && this.SelectedIndex > 0;
        }

        /// <summary>
        /// Moves the selected module one place to the left.
        /// </summary>
        public void MoveLeftCommandExecute()
        {
            this.DragOverPosition = this.SelectedIndex - 1;
            this.MoveExtensionCommandExecute();
        }

        /// <summary>
        /// Tells whether the selected module can move one place to the right.
        /// </summary>
        public bool MoveRightCommandCanExecute()
        {
            return this.IsExtensionPosition(this.SelectedIndex + 1) && this.SelectedIndex >= 0;
        }

        /// <summary>
        /// Moves the selected module one place to the right.
        /// </summary>
        public void MoveRightCommandExecute()
        {
            this.DragOverPosition = this.SelectedIndex + 1;
            this.MoveExtensionCommandExecute();
        }

        #endregion

        #region Removal

        /// <summary>
        /// Tells whether the selected position holds a module.
        /// </summary>
        public bool RemoveExtensionCommandCanExecute()
        {
            return this.IsExtensionPosition(this.SelectedIndex);
        }

        /// <summary>
        /// Tells whether the selected position holds a module or a cartridge.
        /// </summary>
        public bool RemoveDeviceCommandCanExecute()
        {
            return this.RemoveExtensionCommandCanExecute()
                   || (this.SelectedIndex == 100 && this.Plc.Cartridge1 != null)
                   || (this.SelectedIndex == 200 && this.Plc.Cartridge2 != null);
        }

        /// <summary>
        /// Removes the selected module or cartridge and selects the CPU.
        /// </summary>
        public void RemoveDeviceCommandExecute()
        {
            if (this.SelectedIndex == 100)
            {
                this.Plc.Cartridge1 = null;
            }
            else if (this.SelectedIndex == 200)
            {
                this.Plc.Cartridge2 = null;
            }
            else if (this.IsExtensionPosition(this.SelectedIndex))
            {
                this.Plc.Extensions.RemoveAt(this.SelectedIndex);
                this.AddressModules();
            }

            this.SelectedIndex = -1;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Creates a device of a reference with the I/O, counters, generators and ports the catalog gives it.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <param name="slot">The slot of its I/O addresses (0 for the CPU and its cartridges).</param>
        /// <param name="analogOffset">The first index of its analog addresses (100 and 200 for the cartridges).</param>
        private static T Create<T>(string reference, int slot, int analogOffset) where T : DeviceObject, new()
        {
            var item = Catalogue.GetCatalogueItem(reference);
            var device = new T { Reference = reference };
            for (var i = 0; i < item.GetInt(DetailFields.digitalinputs); i++)
            {
                device.DigitalInputs.Add(new DiscretInput { Index = i });
            }

            for (var i = 0; i < item.GetInt(DetailFields.digitaloutputs); i++)
            {
                device.DigitalOutputs.Add(new DigitalOutput { Index = i });
            }

            for (var i = 0; i < item.GetInt(DetailFields.analoginputs); i++)
            {
                device.AnalogInputs.Add(new AnalogIo { Index = analogOffset + i });
            }

            for (var i = 0; i < item.GetInt(DetailFields.analogoutputs); i++)
            {
                device.AnalogOutputs.Add(new AnalogIo { Index = analogOffset + i });
            }

            var controller = device as ControllerBaseObject;
            if (controller != null)
            {
                var serialLines = item.GetInt(DetailFields.serialline);
                controller.AdditionalSerialLineConfiguration = serialLines > (device is CpuDeviceObject ? 1 : 0) ? new SerialLineConfiguration() : null;
                controller.EthernetConfiguration = item.GetInt(DetailFields.ethernet) > 0 ? new EthernetEntity() : null;
            }

            var cpu = device as CpuDeviceObject;
            if (cpu != null)
            {
                cpu.MaxCartridge = item.GetInt(DetailFields.maxcartridge);
                cpu.TechnicalConfiguration.InternalRtc = item.GetInt(DetailFields.rtc) > 0;
                for (var i = 0; i < item.GetInt(DetailFields.highspeedcounters); i++)
                {
                    cpu.HighSpeedCounters.Add(new HighSpeedCounter { Index = i, Address = "%HSC" + i });
                }

                for (var i = 0; i < item.GetInt(DetailFields.maxpulsetrainoutput); i++)
                {
                    cpu.PulseTrainOutputs.Add(new PulseTrainOutput { GlobalIndex = i, Address = "%PTO" + i });
                }
            }

            Address(device, slot);
            return device;
        }

        /// <summary>
        /// Gives the I/O of a device the addresses of its slot.
        /// </summary>
        private static void Address(DeviceObject device, int slot)
        {
            foreach (var input in device.DigitalInputs)
            {
                input.Address = "%I" + slot + "." + input.Index;
            }

            foreach (var output in device.DigitalOutputs)
            {
                output.Address = "%Q" + slot + "." + output.Index;
            }

            foreach (var input in device.AnalogInputs)
            {
                input.Address = "%IW" + slot + "." + input.Index;
            }

            foreach (var output in device.AnalogOutputs)
            {
                output.Address = "%QW" + slot + "." + output.Index;
            }
        }

        /// <summary>
        /// Gives the modules the addresses of their place on the bus: slot 1 for the first. Their I/O take their
        /// symbols and comments, kept in the project's store by address, to their new addresses.
        /// </summary>
        private void AddressModules()
        {
            var store = this.CurrentProject.SoftwareConfiguration.Symbols;
            this.Plc.Extensions.ToList().ForEach(m => m.AttachSymbolStore(store));
            var named = this.Plc.Extensions.SelectMany(Objects).Select(o => new { Object = o, o.Symbol, o.Comment }).ToList();
            named.ForEach(n => { n.Object.Symbol = string.Empty; n.Object.Comment = string.Empty; });
            for (var i = 0; i < this.Plc.Extensions.Count; i++)
            {
                Address(this.Plc.Extensions[i], i + 1);
            }

            named.ForEach(n => { n.Object.Symbol = n.Symbol; n.Object.Comment = n.Comment; });
        }

        private static bool IsCategory(string reference, DeviceCategory category)
        {
            var item = Catalogue.GetCatalogueItem(reference);
            return item != null && item.Category == category;
        }

        private static string[] AcceptedFamilies(Device cpu)
        {
            string families;
            return cpu != null && cpu.Details.TryGetValue(DetailFields.expansionfamilies.ToString(), out families) ? families.Split(',') : new string[0];
        }

        private static string Family(DeviceObject device)
        {
            var item = Catalogue.GetCatalogueItem(device.Reference);
            return item == null ? null : item.Family;
        }

        private bool IsTakenByCpu(string reference)
        {
            var item = Catalogue.GetCatalogueItem(reference);
            return item != null && AcceptedFamilies(Catalogue.GetCatalogueItem(this.Plc.Cpu.Reference)).Contains(item.Family);
        }

        private int CpuValue(DetailFields field)
        {
            var cpu = Catalogue.GetCatalogueItem(this.Plc.Cpu.Reference);
            return cpu == null ? 0 : cpu.GetInt(field);
        }

        private bool IsExtensionPosition(int position)
        {
            return position >= 0 && position < this.Plc.Extensions.Count;
        }

        #endregion
    }
}
