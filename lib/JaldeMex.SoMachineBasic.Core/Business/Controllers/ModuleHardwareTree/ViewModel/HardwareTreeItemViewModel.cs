using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel
{
    /// <summary>
    /// A node of the hardware tree: what it stands for, its device, its serial line port and its children.
    /// </summary>
    public class HardwareTreeItemViewModel : INotifyPropertyChanged
    {
        private bool _isSelected;
        private bool _isExpanded = true;
        private bool _isInEditMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareTreeItemViewModel"/> class.
        /// </summary>
        /// <param name="header">The text shown.</param>
        /// <param name="type">What the node stands for.</param>
        /// <param name="device">The device of the node.</param>
        /// <param name="portNumber">The serial line port of the node, 0 for none.</param>
        public HardwareTreeItemViewModel(string header, ModuleHardwareTreeItemType type, HardwareDeviceViewModel<DeviceObject> device, int portNumber = 0)
        {
            this.Header = header;
            this.Type = type;
            this.HardwareDeviceViewModel = device;
            this.PortNumber = portNumber;
            this.Children = new ObservableCollection<HardwareTreeItemViewModel>();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the text shown.</summary>
        public string Header { get; private set; }

        /// <summary>Gets what the node stands for.</summary>
        public ModuleHardwareTreeItemType Type { get; private set; }

        /// <summary>Gets the device of the node.</summary>
        public HardwareDeviceViewModel<DeviceObject> HardwareDeviceViewModel { get; private set; }

        /// <summary>Gets the serial line port of the node, 0 for none.</summary>
        public int PortNumber { get; private set; }

        /// <summary>Gets the children.</summary>
        public ObservableCollection<HardwareTreeItemViewModel> Children { get; private set; }

        /// <summary>
        /// Gets or sets the name of the node's device, which the user may rename.
        /// </summary>
        public string Name
        {
            get { return this.HardwareDeviceViewModel.DeviceObject.Name; }
            set
            {
                this.HardwareDeviceViewModel.DeviceObject.Name = value;
                this.RaisePropertyChanged("Name");
                this.IsInEditMode = false;
            }
        }

        /// <summary>Gets or sets a value indicating whether the node is selected.</summary>
        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                if (this._isSelected != value)
                {
                    this._isSelected = value;
                    this.RaisePropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether the node is expanded.</summary>
        public bool IsExpanded
        {
            get { return this._isExpanded; }
            set
            {
                this._isExpanded = value;
                this.RaisePropertyChanged("IsExpanded");
            }
        }

        /// <summary>Gets or sets a value indicating whether the node's name is being edited.</summary>
        public bool IsInEditMode
        {
            get { return this._isInEditMode; }
            set
            {
                if (this._isInEditMode != value)
                {
                    this._isInEditMode = value;
                    this.RaisePropertyChanged("IsInEditMode");
                }
            }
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
