/*
 * View model for one node of the commissioning tree. A node has a name, a type, children, and
 * selection and expansion flags that raise change notifications for binding. Only the RTC time
 * node takes its visibility from the current project's CPU, which must have an internal RTC; every
 * other type is always visible. To keep that flag current, each node follows the shared context,
 * the project's PLC and that PLC's CPU. It moves its handler when the PLC or CPU object is
 * replaced and announces IsVisible again after any change.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels
{
    public class CommissioningTreeItemViewModel : ViewModelBase
    {
        #region Fields

        private readonly ObservableCollection<CommissioningTreeItemViewModel> _children;
        private readonly CommissioningTreeItemType _type;
        private bool _isSelected;
        private string _name;
        private string _icon;
        /// <summary>
        /// Nodes start expanded, so their children show without a click.
        /// </summary>
        private bool _isExpanded = true;
        /// <summary>
        /// The PLC and CPU last subscribed to, kept so the handler can be detached from them once
        /// they are replaced.
        /// </summary>
        private Plc _plc;
        private CpuDeviceObject _cpu;

        #endregion

        #region Propeties

        public bool IsVisible
        {
            get
            {
                switch (_type)
                {
                    case CommissioningTreeItemType.RtcTime:
                        // Read from the current project on every get, so it reflects the CPU
                        // setting at the moment a binding asks.
                        return SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.InternalRtc;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Each node gets a new Guid, so two nodes with the same name and type still have different
        /// ids.
        /// </summary>
        public Guid Id { get; private set; }

        public ObservableCollection<CommissioningTreeItemViewModel> Children
        {
            get { return _children; }
        }

        public CommissioningTreeItemType Type
        {
            get { return _type; }
        }

        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // None-typed nodes, such as the commissioning header, ignore selection. Setting
                // the same value raises nothing.
                if (_isSelected != value && _type != CommissioningTreeItemType.None)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        #endregion

        #region Constructors

        public CommissioningTreeItemViewModel(string name)
        {
            Id = Guid.NewGuid();
            _name = name;
            _children = new ObservableCollection<CommissioningTreeItemViewModel>();
            _icon = string.Empty;
            // Every node subscribes to the shared context, including nodes whose type never
            // changes their visibility.
            SoMachineBasicContext.Instance.PropertyChanged += HardwareConfiguration_PropertyChanged;
            // Called once here with null arguments to make the first subscriptions to the PLC and
            // CPU; the handler never reads its arguments.
            HardwareConfiguration_PropertyChanged(null, null);
        }

        /// <summary>
        /// Follows the current project's CPU: the project opened, the CPU replaced, its settings changed.
        /// </summary>
        public void HardwareConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The current project must have a PLC and a CPU when this runs, because both are
            // dereferenced and subscribed to.
            var plc = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc;
            if (_plc != plc)
            {
                // Detaching from the old PLC stops a replaced PLC from still notifying this node.
                if (_plc != null)
                {
                    _plc.PropertyChanged -= HardwareConfiguration_PropertyChanged;
                }

                _plc = plc;
                _plc.PropertyChanged += HardwareConfiguration_PropertyChanged;
            }

            // Checked even when the PLC is unchanged, so a CPU swapped on the same PLC is also
            // followed.
            if (_cpu != plc.Cpu)
            {
                if (_cpu != null)
                {
                    _cpu.PropertyChanged -= HardwareConfiguration_PropertyChanged;
                }

                _cpu = plc.Cpu;
                _cpu.PropertyChanged += HardwareConfiguration_PropertyChanged;
            }

            // Raised on every call, whichever property changed, so bindings read IsVisible again.
            OnPropertyChanged("IsVisible");
        }

        public CommissioningTreeItemViewModel(string name, CommissioningTreeItemType type)
            : this(name)
        {
            // The chained constructor runs first, so the first IsVisible notification is raised
            // while the type still has its default value.
            _type = type;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a new flat collection in depth-first pre-order: each child, then all of its
        /// descendants, then the next child. For children A (with child A1) and B, the result is A,
        /// A1, B. The node itself is not included, and a leaf returns an empty collection.
        /// </summary>
        public ObservableCollection<CommissioningTreeItemViewModel> GetAllChildren()
        {
            var result = new ObservableCollection<CommissioningTreeItemViewModel>();

            foreach (CommissioningTreeItemViewModel commissioningTreeItemView in Children)
            {
                result.Add(commissioningTreeItemView);

                foreach (CommissioningTreeItemViewModel child in commissioningTreeItemView.GetAllChildren())
                {
                    result.Add(child);
                }
            }

            return result;
        }
        #endregion
    }
}
