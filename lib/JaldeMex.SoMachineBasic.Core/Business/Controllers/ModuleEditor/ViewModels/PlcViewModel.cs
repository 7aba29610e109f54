using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The controller of the configuration as the views show it: its devices, their errors and the
    /// power the CPU and the expanders supply against what the devices they feed draw.
    /// </summary>
    public class PlcViewModel : INotifyPropertyChanged
    {
        private readonly ICatalogueService _catalogueService;
        private Plc _plc;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlcViewModel"/> class.
        /// </summary>
        /// <param name="catalogueService">The catalog the values come from.</param>
        public PlcViewModel(ICatalogueService catalogueService)
        {
            this._catalogueService = catalogueService;
            this.ModuleDeviceViewModels = new ObservableCollection<ModuleDeviceViewModel>();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the CPU.</summary>
        public CpuDeviceViewModel CpuDeviceViewModel { get; private set; }

        /// <summary>Gets the cartridge of the first slot, null when empty.</summary>
        public HardwareDeviceViewModel<DeviceObject> Cartridge1DeviceViewModel { get; private set; }

        /// <summary>Gets the cartridge of the second slot, null when empty.</summary>
        public HardwareDeviceViewModel<DeviceObject> Cartridge2DeviceViewModel { get; private set; }

        /// <summary>Gets the expansion modules in bus order.</summary>
        public ObservableCollection<ModuleDeviceViewModel> ModuleDeviceViewModels { get; private set; }

        /// <summary>Gets the current in mA the CPU supplies on the 5 V bus.</summary>
        public int Power5VCapacities { get; private set; }

        /// <summary>Gets the current in mA the CPU supplies on the 24 V bus.</summary>
        public int Power24VCapacities { get; private set; }

        /// <summary>Gets the current in mA drawn on the CPU's 5 V bus.</summary>
        public int Power5VTotalConsumption { get; private set; }

        /// <summary>Gets the current in mA drawn on the CPU's 24 V bus.</summary>
        public int Power24VTotalConsumption { get; private set; }

        /// <summary>Gets the current in mA the expanders supply on the 5 V bus.</summary>
        public int ExpanderPower5VCapacities { get; private set; }

        /// <summary>Gets the current in mA the expanders supply on the 24 V bus.</summary>
        public int ExpanderPower24VCapacities { get; private set; }

        /// <summary>Gets the current in mA drawn on the expanders' 5 V bus.</summary>
        public int ExpanderPower5VTotalConsumption { get; private set; }

        /// <summary>Gets the current in mA drawn on the expanders' 24 V bus.</summary>
        public int ExpanderPower24VTotalConsumption { get; private set; }

        /// <summary>
        /// Shows a controller: builds its devices and computes the power figures.
        /// </summary>
        /// <param name="plc">The controller.</param>
        public void Load(Plc plc)
        {
            if (this._plc != null)
            {
                this._plc.Extensions.CollectionChanged -= this.OnPlcChanged;
                this._plc.PropertyChanged -= this.OnPlcChanged;
            }

            this._plc = plc;
            plc.Extensions.CollectionChanged += this.OnPlcChanged;
            plc.PropertyChanged += this.OnPlcChanged;
            this.Refresh();
        }

        /// <summary>
        /// Rebuilds the devices and the power figures from the controller.
        /// </summary>
        public void Refresh()
        {
            var plc = this._plc;
            var cpu = this._catalogueService.GetCatalogueItem(plc.Cpu.Reference);
            this.CpuDeviceViewModel = new CpuDeviceViewModel(plc.Cpu, cpu);
            this.Cartridge1DeviceViewModel = plc.Cartridge1 == null ? null : new HardwareDeviceViewModel<DeviceObject>(plc.Cartridge1, DeviceType.Cartridge);
            this.Cartridge2DeviceViewModel = plc.Cartridge2 == null ? null : new HardwareDeviceViewModel<DeviceObject>(plc.Cartridge2, DeviceType.Cartridge);

            this.Power5VCapacities = this.Value(plc.Cpu, DetailFields.supply5v);
            this.Power24VCapacities = this.Value(plc.Cpu, DetailFields.supply24v);
            this.Power5VTotalConsumption = this.Value(plc.Cartridge1, DetailFields.consumption5v) + this.Value(plc.Cartridge2, DetailFields.consumption5v);
            this.Power24VTotalConsumption = this.Value(plc.Cartridge1, DetailFields.consumption24v) + this.Value(plc.Cartridge2, DetailFields.consumption24v);
            this.ExpanderPower5VCapacities = 0;
            this.ExpanderPower24VCapacities = 0;
            this.ExpanderPower5VTotalConsumption = 0;
            this.ExpanderPower24VTotalConsumption = 0;

            var maxExpansion = cpu == null ? 0 : cpu.GetInt(DetailFields.maxexpansion);
            var families = cpu == null ? new string[0] : (cpu.Details.ContainsKey("expansionfamilies") ? cpu.Details["expansionfamilies"].Split(',') : new string[0]);
            var behindExpander = false;
            var inError = false;
            this.ModuleDeviceViewModels.Clear();
            for (var index = 0; index < plc.Extensions.Count; index++)
            {
                var module = (ModuleExtensionObject)plc.Extensions[index];
                var isExpander = this.Value(module, DetailFields.supply5v) > 0;
                behindExpander |= isExpander;
                if (isExpander)
                {
                    this.ExpanderPower5VCapacities += this.Value(module, DetailFields.supply5v);
                    this.ExpanderPower24VCapacities += this.Value(module, DetailFields.supply24v);
                }
                else if (behindExpander)
                {
                    this.ExpanderPower5VTotalConsumption += this.Value(module, DetailFields.consumption5v);
                    this.ExpanderPower24VTotalConsumption += this.Value(module, DetailFields.consumption24v);
                }
                else
                {
                    this.Power5VTotalConsumption += this.Value(module, DetailFields.consumption5v);
                    this.Power24VTotalConsumption += this.Value(module, DetailFields.consumption24v);
                }

                var viewModel = new ModuleDeviceViewModel(module, index, isExpander);
                var item = this._catalogueService.GetCatalogueItem(module.Reference);
                if (item == null || !families.Contains(item.Family))
                {
                    viewModel.Errors.Add(module.Reference);
                }
                else if (index >= maxExpansion)
                {
                    viewModel.Errors.Add(module.Reference);
                }

                viewModel.ModuleNotEvaluated = inError;
                inError |= viewModel.Errors.Count > 0;
                this.ModuleDeviceViewModels.Add(viewModel);
            }

            if (this.Power5VTotalConsumption > this.Power5VCapacities || this.Power24VTotalConsumption > this.Power24VCapacities)
            {
                this.CpuDeviceViewModel.Errors.Add(plc.Cpu.Reference);
            }

            this.RaisePropertyChanged(null);
        }

        private int Value(DeviceObject device, DetailFields field)
        {
            var item = device == null ? null : this._catalogueService.GetCatalogueItem(device.Reference);
            return item == null ? 0 : item.GetInt(field);
        }

        private void OnPlcChanged(object sender, System.EventArgs e)
        {
            this.Refresh();
        }

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
