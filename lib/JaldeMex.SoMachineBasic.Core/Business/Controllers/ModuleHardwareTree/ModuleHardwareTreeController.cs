/*
 * Builds a view-model tree of the current project's PLC hardware and rebuilds it from scratch
 * whenever that hardware changes. The constructor reacts to the context's "CurrentProject" change
 * by calling Load. Load moves its handlers from the previous PLC to the new one and calls Build;
 * after that, any property change of the PLC or any change to its Extensions collection also runs
 * Build. Build reads the CPU's serial line and Ethernet counts from the catalogue service, creates
 * every node through the Node helper, then replaces the top nodes and clears the selection. The
 * rename and remove checks only read the selected node's Type.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree
{
    /// <summary>
    /// The hardware tree of the current project: the CPU with its functions, serial lines and
    /// Ethernet port, its cartridges, its expansion modules and the power consumption, built again
    /// whenever the configuration changes.
    /// </summary>
    public class ModuleHardwareTreeController : BaseController<ICommonView>
    {
        /// <summary>
        /// The PLC whose events are subscribed, kept so Load can unsubscribe from it before taking
        /// the next project's PLC.
        /// </summary>
        private Plc _plc;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleHardwareTreeController"/> class.
        /// </summary>
        public ModuleHardwareTreeController()
        {
            // Created before the first Load so that Build has a tree to fill.
            this.HardwareTreeViewModel = new HardwareTreeViewModel();
            // Only the "CurrentProject" property name causes a reload; other changes of the
            // context are ignored.
            SoMachineBasicContext.Instance.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "CurrentProject")
                {
                    this.Load();
                }
            };
            // Load reads CurrentProject.HardwareConfiguration.Plc without a null check, so a
            // project must already be current when this controller is built.
            this.Load();
        }

        /// <summary>
        /// Gets the tree.
        /// </summary>
        public HardwareTreeViewModel HardwareTreeViewModel { get; private set; }

        /// <summary>
        /// Tells whether the selected node's device can be renamed: the CPU, a cartridge or a module.
        /// </summary>
        protected bool RenameDeviceCanExecute()
        {
            var item = this.HardwareTreeViewModel.SelectedItem;
            // The CPU can be renamed but not removed. Type is compared by value, so a module's
            // "Digital inputs" child, built with type Cpu, also passes this check, and its Name is
            // the module's own name.
            return item != null && (item.Type == ModuleHardwareTreeItemType.Cpu || IsRemovable(item));
        }

        /// <summary>
        /// Puts the selected node's name into edition.
        /// </summary>
        protected void RenameDeviceExecute()
        {
            // Assumes RenameDeviceCanExecute was checked, because a null SelectedItem throws here.
            // Entering edit mode makes the tree raise "IsRenamed", since HardwareTreeViewModel.Add
            // followed every node built before it was added.
            this.HardwareTreeViewModel.SelectedItem.IsInEditMode = true;
        }

        /// <summary>
        /// Tells whether the selected node's device can be removed: a cartridge or a module.
        /// </summary>
        protected bool RemoveDeviceCanExecute()
        {
            var item = this.HardwareTreeViewModel.SelectedItem;
            return item != null && IsRemovable(item);
        }

        /// <summary>
        /// The enum aliases share values, so DeviceSelectionNameNode and MasterBus nodes count as
        /// Cartridge1 and Cartridge2, and Device or Extension count as ExpansionName.
        /// </summary>
        private static bool IsRemovable(HardwareTreeItemViewModel item)
        {
            return item.Type == ModuleHardwareTreeItemType.ExpansionName || item.Type == ModuleHardwareTreeItemType.Cartridge1
                   || item.Type == ModuleHardwareTreeItemType.Cartridge2;
        }

        private void Load()
        {
            // Skipped on the first call, when no PLC is held yet.
            if (this._plc != null)
            {
                // Without this, edits to the previous project's PLC would keep rebuilding the tree
                // of the new project.
                this._plc.PropertyChanged -= this.OnPlcChanged;
                this._plc.Extensions.CollectionChanged -= this.OnPlcChanged;
            }

            this._plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
            this._plc.PropertyChanged += this.OnPlcChanged;
            this._plc.Extensions.CollectionChanged += this.OnPlcChanged;
            this.Build();
        }

        /// <summary>
        /// The EventArgs parameter lets this one method handle both PropertyChanged and
        /// CollectionChanged, through delegate parameter contravariance.
        /// </summary>
        private void OnPlcChanged(object sender, System.EventArgs e)
        {
            this.Build();
        }

        /// <summary>
        /// No node is reused, so every rebuild loses the expansion state (new nodes start expanded)
        /// and the selection, which is reset at the end.
        /// </summary>
        private void Build()
        {
            var catalogue = ServiceLocator.Current.GetInstance<ICatalogueService>();
            var plc = this._plc;
            var cpu = Node(plc.Cpu.Reference, ModuleHardwareTreeItemType.Cpu, plc.Cpu, DeviceType.Cpu);
            cpu.Children.Add(Node("Digital outputs", ModuleHardwareTreeItemType.MachineDiscretOutput, plc.Cpu, DeviceType.Cpu));
            cpu.Children.Add(Node("Analog inputs", ModuleHardwareTreeItemType.InputSA, plc.Cpu, DeviceType.Cpu));
            cpu.Children.Add(Node("High speed counters", ModuleHardwareTreeItemType.HighSpeedCounter, plc.Cpu, DeviceType.Cpu));
            cpu.Children.Add(Node("Pulse generators", ModuleHardwareTreeItemType.PulseTrainOutput, plc.Cpu, DeviceType.Cpu));

            var cpuItem = catalogue.GetCatalogueItem(plc.Cpu.Reference);
            // A CPU missing from the catalogue gets no serial lines here and no Ethernet nodes
            // below. For example, a catalogue value of 2 adds SL1 and SL2.
            var serialLines = cpuItem == null ? 0 : cpuItem.GetInt(DetailFields.serialline);
            for (var port = 1; port <= serialLines; port++)
            {
                cpu.Children.Add(SerialLineNode(plc.Cpu, DeviceType.Cpu, port));
            }

            if (cpuItem != null && cpuItem.GetInt(DetailFields.ethernet) > 0)
            {
                cpu.Children.Add(Node("ETH1", ModuleHardwareTreeItemType.Ethernet, plc.Cpu, DeviceType.Cpu));
                cpu.Children.Add(Node("EtherNet/IP", ModuleHardwareTreeItemType.EthernetIp, plc.Cpu, DeviceType.Cpu));
                cpu.Children.Add(Node("Modbus TCP", ModuleHardwareTreeItemType.ModbusTcp1, plc.Cpu, DeviceType.Cpu));
            }

            // Cartridge serial lines continue the CPU's numbering. With 2 CPU lines, a Cartridge1
            // with an additional line gets SL3 and a Cartridge2 with one gets SL4; a cartridge
            // without a line takes no number.
            var port2 = serialLines;
            // Parallel arrays: index 0 pairs the Cartridge1 type with plc.Cartridge1, and index 1
            // pairs Cartridge2 with plc.Cartridge2.
            var slots = new[] { ModuleHardwareTreeItemType.Cartridge1, ModuleHardwareTreeItemType.Cartridge2 };
            var cartridges = new[] { plc.Cartridge1, plc.Cartridge2 };
            for (var slot = 0; slot < 2; slot++)
            {
                var cartridge = cartridges[slot];
                if (cartridge != null)
                {
                    var node = Node(cartridge.Reference, slots[slot], cartridge, DeviceType.Cartridge);
                    if (cartridge.AnalogInputs.Count > 0)
                    {
                        node.Children.Add(Node("Analog inputs", ModuleHardwareTreeItemType.InOutSAADvc, cartridge, DeviceType.Cartridge));
                    }

                    if (cartridge.AdditionalSerialLineConfiguration != null)
                    {
                        port2++;
                        node.Children.Add(SerialLineNode(cartridge, DeviceType.Cartridge, port2));
                    }

                    cpu.Children.Add(node);
                }
            }

            // Modules appear in the order of the Extensions collection, after the cartridges.
            foreach (var module in plc.Extensions)
            {
                var node = Node(module.Reference, ModuleHardwareTreeItemType.ExpansionName, module, DeviceType.Extension);
                // Each I/O child is added only when its count is above zero, so a module with only
                // digital outputs gets a single child.
                AddIoNodes(node, module, ModuleHardwareTreeItemType.Cpu, module.DigitalInputs.Count, "Digital inputs");
                AddIoNodes(node, module, ModuleHardwareTreeItemType.MachineDiscretOutput, module.DigitalOutputs.Count, "Digital outputs");
                AddIoNodes(node, module, ModuleHardwareTreeItemType.InputSAADvc, module.AnalogInputs.Count, "Analog inputs");
                AddIoNodes(node, module, ModuleHardwareTreeItemType.OutputSAADvc, module.AnalogOutputs.Count, "Analog outputs");
                cpu.Children.Add(node);
            }

            // Nodes go through Add rather than straight into Items, because Add hooks their
            // edit-mode events, children included.
            this.HardwareTreeViewModel.Items.Clear();
            this.HardwareTreeViewModel.Add(cpu);
            // These top nodes carry the CPU as their device and have no children.
            this.HardwareTreeViewModel.Add(Node("Power consumption", ModuleHardwareTreeItemType.MenuConfiguration, plc.Cpu, DeviceType.Cpu));
            this.HardwareTreeViewModel.Add(Node("Errors", ModuleHardwareTreeItemType.Ecb, plc.Cpu, DeviceType.Cpu));
            // The previous selection belonged to the discarded nodes.
            this.HardwareTreeViewModel.SelectedItem = null;
        }

        /// <summary>
        /// A serial line opens its physical settings and the device on it, keeping its protocol; its children open
        /// the view of each protocol the user can choose.
        /// </summary>
        private static HardwareTreeItemViewModel SerialLineNode(DeviceObject device, DeviceType deviceType, int port)
        {
            // The port is stored on the line node and on each protocol child, so views can tell
            // the lines apart. For example, port 3 gives header "SL3".
            var node = Node("SL" + port, ModuleHardwareTreeItemType.SerialLineDevice, device, deviceType, port);
            node.Children.Add(Node("Modbus", ModuleHardwareTreeItemType.SerialLineNode, device, deviceType, port));
            node.Children.Add(Node("ASCII", ModuleHardwareTreeItemType.SerialLineAscii, device, deviceType, port));
            node.Children.Add(Node("Modbus I/O scanner", ModuleHardwareTreeItemType.SerialLineIoScanner, device, deviceType, port));
            return node;
        }

        /// <summary>
        /// Adds nothing when count is zero. The child's device type is always Extension.
        /// </summary>
        private static void AddIoNodes(HardwareTreeItemViewModel node, DeviceObject device, ModuleHardwareTreeItemType type, int count, string header)
        {
            if (count > 0)
            {
                node.Children.Add(Node(header, type, device, DeviceType.Extension));
            }
        }

        /// <summary>
        /// Every node gets its own HardwareDeviceViewModel wrapping the given device. A port of 0
        /// means no serial line.
        /// </summary>
        private static HardwareTreeItemViewModel Node(string header, ModuleHardwareTreeItemType type, DeviceObject device, DeviceType deviceType, int port = 0)
        {
            return new HardwareTreeItemViewModel(header, type, new HardwareDeviceViewModel<DeviceObject>(device, deviceType), port);
        }
    }
}
