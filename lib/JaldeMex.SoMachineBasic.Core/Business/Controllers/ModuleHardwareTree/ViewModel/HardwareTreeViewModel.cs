using System.Collections.ObjectModel;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel
{
    /// <summary>
    /// The hardware tree: its nodes and the selected one. Tells "IsRenamed" when a node's name goes
    /// into edition and "IsNotRenamed" when it leaves it.
    /// </summary>
    public class HardwareTreeViewModel : INotifyPropertyChanged
    {
        private HardwareTreeItemViewModel _selectedItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareTreeViewModel"/> class.
        /// </summary>
        public HardwareTreeViewModel()
        {
            this.Items = new ObservableCollection<HardwareTreeItemViewModel>();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets the top nodes.</summary>
        public ObservableCollection<HardwareTreeItemViewModel> Items { get; private set; }

        /// <summary>Gets or sets the selected node.</summary>
        public HardwareTreeItemViewModel SelectedItem
        {
            get { return this._selectedItem; }
            set
            {
                this._selectedItem = value;
                this.RaisePropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Adds a top node and follows the edition of its names and of its children's.
        /// </summary>
        public void Add(HardwareTreeItemViewModel item)
        {
            this.Follow(item);
            this.Items.Add(item);
        }

        private void Follow(HardwareTreeItemViewModel item)
        {
            item.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "IsInEditMode")
                {
                    this.RaisePropertyChanged(item.IsInEditMode ? "IsRenamed" : "IsNotRenamed");
                }
            };
            foreach (var child in item.Children)
            {
                this.Follow(child);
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
