using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder
{
    /// <summary>
    /// Controller of an IL/ladder POU: a rung controller per rung, in the rungs' order, the selected
    /// rung and the selected rungs.
    /// </summary>
    public partial class IlLadderController : PouController
    {
        private RungController _selectedRung;

        public IlLadderController(IlLadderPou pou)
            : base(pou)
        {
            this.Rungs = new ObservableCollection<RungController>(pou.RungEntities.Select(r => this.NewRungController(r)));
            this.SelectedRungs = new ObservableCollection<RungController>();
            pou.RungEntities.CollectionChanged += this.OnRungEntitiesChanged;
            this.UpdateStatus();
        }

        /// <summary>
        /// Gets the POU.
        /// </summary>
        public new IlLadderPou Pou
        {
            get { return (IlLadderPou)base.Pou; }
        }

        /// <summary>
        /// Gets the rung controllers, in the rungs' order.
        /// </summary>
        public ObservableCollection<RungController> Rungs { get; private set; }

        /// <summary>
        /// Gets the selected rungs.
        /// </summary>
        public ObservableCollection<RungController> SelectedRungs { get; private set; }

        /// <summary>
        /// Gets or sets the selected rung; setting another rung makes it the only selected rung, setting the
        /// selected one again (as the program tree answers its change) keeps the others selected.
        /// </summary>
        public RungController SelectedRung
        {
            get { return this._selectedRung; }
            set { this.SelectRung(value, value == null || value != this._selectedRung, true); }
        }

        /// <summary>
        /// Gets or sets the service that records the rungs' edits for undo, or null.
        /// </summary>
        public IUndoRedoService UndoRedo { get; set; }

        /// <summary>
        /// Gets the number of columns of the ladder, from the ladder editor's settings.
        /// </summary>
        public int ColumnCount
        {
            get { return SystemSettingsStore.Current.LadderEditor.ColumnCount; }
        }

        /// <summary>
        /// Gets or sets the tool selected in the ladder toolbars.
        /// </summary>
        public ProgramElementTypes SelectedTool
        {
            get { return ProgramEditorContext.SelectedTool; }
            set
            {
                ProgramEditorContext.SelectedTool = value;
                this.RaisePropertyChanged("SelectedTool");
            }
        }

        /// <summary>
        /// Gets the controller of a rung.
        /// </summary>
        public RungController GetRungController(Guid rungId)
        {
            return this.Rungs.FirstOrDefault(r => r.Entity.Id == rungId);
        }

        /// <summary>
        /// Makes a rung the selected rung.
        /// </summary>
        /// <param name="rung">The rung, or null.</param>
        /// <param name="clearSelection">Whether the other selected rungs are unselected.</param>
        /// <param name="addToSelection">Whether the rung joins the selected rungs.</param>
        public void SelectRung(RungController rung, bool clearSelection, bool addToSelection)
        {
            if (clearSelection)
            {
                this.SelectedRungs.Clear();
            }

            if (rung != null && addToSelection && !this.SelectedRungs.Contains(rung))
            {
                this.SelectedRungs.Add(rung);
            }
            else if (rung != null && addToSelection && rung != this._selectedRung)
            {
                // A rung already selected that becomes the selected one goes last, which tells the tree of a range added before it.
                this.SelectedRungs.Move(this.SelectedRungs.IndexOf(rung), this.SelectedRungs.Count - 1);
            }

            if (this._selectedRung != rung)
            {
                this._selectedRung = rung;
                this.RaisePropertyChanged("SelectedRung");
            }
        }

        /// <summary>
        /// Adds a rung to the selected rungs, or takes it out of them.
        /// </summary>
        public void ToggleSelectionOnRung(RungController rung)
        {
            if (rung == null)
            {
                return;
            }

            if (this.SelectedRungs.Contains(rung))
            {
                if (this.SelectedRungs.Count > 1)
                {
                    this.SelectedRungs.Remove(rung);
                    if (this._selectedRung == rung)
                    {
                        this.SelectRung(this.SelectedRungs.Last(), false, false);
                    }
                }
            }
            else
            {
                this.SelectRung(rung, false, true);
            }
        }

        /// <summary>
        /// Unselects the ladder elements of every rung.
        /// </summary>
        public void UnselectAllLadderItems()
        {
            foreach (var rung in this.Rungs)
            {
                foreach (var element in rung.SelectedElements)
                {
                    element.IsSelected = false;
                }

                rung.SelectedLadderItems.Clear();
            }
        }

        /// <summary>
        /// Unselects the instruction lines of every rung.
        /// </summary>
        public void UnselectAllIlItems()
        {
            foreach (var rung in this.Rungs)
            {
                rung.SelectedIlLines.Clear();
            }
        }

        public override void Release()
        {
            this.Pou.RungEntities.CollectionChanged -= this.OnRungEntitiesChanged;
            foreach (var rung in this.Rungs)
            {
                rung.PropertyChanged -= this.OnRungPropertyChanged;
                rung.Release();
            }
        }

        private RungController NewRungController(RungEntity rung)
        {
            var controller = new RungController(rung, this);
            controller.PropertyChanged += this.OnRungPropertyChanged;
            return controller;
        }

        private void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RungStatus")
            {
                this.UpdateStatus();
            }
        }

        private void OnRungEntitiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Move:
                    this.Rungs.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.SelectRung(null, true, false);
                    this.Rungs.Clear();
                    foreach (var rung in this.Pou.RungEntities)
                    {
                        this.Rungs.Add(this.NewRungController(rung));
                    }

                    break;
                default:
                    if (e.OldItems != null)
                    {
                        foreach (RungEntity rung in e.OldItems)
                        {
                            var controller = this.GetRungController(rung.Id);
                            this.SelectedRungs.Remove(controller);
                            if (this._selectedRung == controller)
                            {
                                this.SelectRung(null, false, false);
                            }

                            controller.PropertyChanged -= this.OnRungPropertyChanged;
                            controller.Release();
                            this.Rungs.Remove(controller);
                        }
                    }

                    if (e.NewItems != null)
                    {
                        var index = e.NewStartingIndex;
                        foreach (RungEntity rung in e.NewItems)
                        {
                            this.Rungs.Insert(index++, this.NewRungController(rung));
                        }
                    }

                    break;
            }

            this.UpdateStatus();
        }

        private void UpdateStatus()
        {
            this.PouStatus = this.Rungs.Count == 0
                ? MessageLevel.Warning
                : (MessageLevel)this.Rungs.Max(r => (int)r.RungStatus);
        }
    }
}
