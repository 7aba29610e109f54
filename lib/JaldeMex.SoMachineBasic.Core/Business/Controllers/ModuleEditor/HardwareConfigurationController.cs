using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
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

        private int _selectedIndex = -1;
        private DeviceObject _draggedDevice;
        private int _dragOverPosition;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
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
        /// cartridges and modules past its slots are removed once the user agrees.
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

            this.Plc.Cpu = new CpuDeviceObject
            {
                Reference = cpu.Reference,
                MaxCartridge = maxCartridge,
                AdditionalSerialLineConfiguration = cpu.GetInt(DetailFields.serialline) > 1 ? new SerialLineConfiguration() : null
            };
            this.SelectedIndex = -1;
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
            var item = Catalogue.GetCatalogueItem(this.DraggedDevice.Reference);
            var cartridge = new CartridgeObject
            {
                Reference = item.Reference,
                AdditionalSerialLineConfiguration = item.GetInt(DetailFields.serialline) > 0 ? new SerialLineConfiguration() : null
            };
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
            this.Plc.Extensions.Insert(position, new ModuleExtensionObject { Reference = this.DraggedDevice.Reference });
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
            this.Plc.Extensions[this.DragOverPosition] = new ModuleExtensionObject { Reference = this.DraggedDevice.Reference };
            this.SelectedIndex = this.DragOverPosition;
        }

        /// <summary>
        /// Replaces a module of the configuration by the dragged one; a module moved from the
        /// configuration leaves its former place.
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

            if (isMoved)
            {
                this.Plc.Extensions.Remove((ModuleExtensionObject)this.DraggedDevice);
                position = this.Plc.Extensions.IndexOf(replaced);
                this.Plc.Extensions[position] = (ModuleExtensionObject)this.DraggedDevice;
            }
            else
            {
                this.Plc.Extensions[position] = new ModuleExtensionObject { Reference = this.DraggedDevice.Reference };
            }

            this.SelectedIndex = position;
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
            }

            this.SelectedIndex = -1;
        }

        #endregion

        #region Helpers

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
