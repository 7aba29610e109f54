using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Entities;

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
        /// Removes the selected objects from the selected watch list.
        /// </summary>
        public void RemoveSelectedWatchedObjects()
        {
            if (this._selectedWatchList != null)
            {
                this._selectedWatchList.RemoveObjects(this.SelectedWatchedObjects);
                this.SelectedWatchedObjects = new List<WatchListItemViewModel>();
            }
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
