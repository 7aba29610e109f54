/*
 * Presents a WatchListEntity as a tree item of type WatchList and keeps the item's Name and the
 * entity's Name in step in both directions. The entity's handler keeps a reference to this item
 * until UnsubscribeEvent is called.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class WatchListTreeItemViewModel : ProgramTreeItemViewModel
    {
        #region Private members

        private readonly WatchListEntity _watchList;

        #endregion

        #region Public properties

        public WatchListEntity WatchList
        {
            get
            {
                return this._watchList;
            }
        }
        #endregion

        #region Constructor
        public WatchListTreeItemViewModel(ITreeNodeViewModel parent, WatchListEntity watchList)
            : base(parent, watchList.Name, ProgramTreeItemType.WatchList, true)
        {
            _watchList = watchList;
            this.Id = watchList.Id;
            // Entity renames reach Name through OnWatchListPropertyChanged.
            _watchList.PropertyChanged += OnWatchListPropertyChanged;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Writes a name edited in the tree back to the entity.
        /// </summary>
        protected override void OnNameChanged(string newName)
        {
            this.WatchList.Name = newName;
        }

        #endregion

        #region Public methods
        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            // Runs after the base handlers are removed and detaches this item from the entity.
            _watchList.PropertyChanged -= OnWatchListPropertyChanged;
        }
        #endregion

        #region Event Handling

        private void OnWatchListPropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // Only Name is mirrored; other entity property changes are ignored.
            if (e.PropertyName == "Name")
            {
                this.Name = this._watchList.Name;
            }
        }

        #endregion
    }
}
