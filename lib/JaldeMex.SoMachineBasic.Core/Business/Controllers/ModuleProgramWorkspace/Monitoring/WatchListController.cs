using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// Controller of the watch lists of the current project and of the selected one.
    /// </summary>
    public class WatchListController : BaseController<ICommonView>
    {
        private WatchListViewModel _selectedWatchList;

        public WatchListController()
        {
            this.SelectedWatchedObjects = new List<WatchListItemViewModel>();
        }

        /// <summary>
        /// Gets or sets the objects selected in the watch list.
        /// </summary>
        public List<WatchListItemViewModel> SelectedWatchedObjects { get; set; }

        /// <summary>
        /// Gets the state of the application shared by the modules.
        /// </summary>
        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        /// <summary>
        /// Gets or sets the object shown in the selected watch list.
        /// </summary>
        public WatchListItemViewModel SelectedWatchedObject { get; set; }

        /// <summary>
        /// Gets or sets the address typed to add to the selected watch list.
        /// </summary>
        public string NewWatchedAddress { get; set; }

        /// <summary>
        /// Gets or sets the time between two values of a trace, in seconds.
        /// </summary>
        public int TraceTimeBase { get; set; } = 1;

        /// <summary>
        /// Tells whether an address can be added to the selected watch list (an address not listed yet).
        /// </summary>
        public bool AddNewObjectToWatchListCommandCanExecute(string address)
        {
            var parsed = PlcAddress.Parse(address);
            return this._selectedWatchList != null && parsed != null && !this._selectedWatchList.Entity.Objects.Contains(parsed.ToString());
        }

        /// <summary>
        /// Adds an address to the selected watch list, before an object of it (at the end when none).
        /// </summary>
        public void AddNewObjectToWatchListCommandExecute(string address, WatchListItemViewModel before)
        {
            var index = before != null ? this._selectedWatchList.WatchedObjects.IndexOf(before) : -1;
            this._selectedWatchList.AddObject(address, index);
        }

        public bool RemoveObjectFromWatchListCommandCanExecute(WatchListItemViewModel item)
        {
            return this._selectedWatchList != null && item != null;
        }

        public void RemoveObjectFromWatchListCommandExecute(WatchListItemViewModel item)
        {
            this.RemoveObjectsFromWatchList(new List<WatchListItemViewModel> { item });
        }

        /// <summary>
        /// Removes objects from the selected watch list; no object stays selected (null), so that the next
        /// removal takes the current object.
        /// </summary>
        public void RemoveObjectsFromWatchList(List<WatchListItemViewModel> items)
        {
            this._selectedWatchList.RemoveObjects(items);
            this.SelectedWatchedObjects = null;
        }

        /// <summary>
        /// Gets or sets the selected watch list.
        /// </summary>
        public WatchListViewModel SelectedWatchList
        {
            get { return this._selectedWatchList; }
            set
            {
                if (this._selectedWatchList != value)
                {
                    this._selectedWatchList = value;
                    this.RaisePropertyChanged("SelectedWatchList");
                }
            }
        }

        /// <summary>
        /// Gets the view model of a watch list of the current project, null when there is none with this id.
        /// </summary>
        public WatchListViewModel GetWatchListViewModel(Guid id)
        {
            if (this._selectedWatchList != null && this._selectedWatchList.Entity.Id == id)
            {
                return this._selectedWatchList;
            }

            var entity = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.WatchLists.FirstOrDefault(w => w.Id == id);
            return entity == null ? null : new WatchListViewModel(entity);
        }
    }
}
