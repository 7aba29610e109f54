/*
 * Implements the can-execute and execute pairs behind the program tree's commands on the current
 * project's POUs, rungs, free POUs and watch lists. Most edits are delegated to the program
 * workspace controller taken from the service locator. Copy writes straight to the clipboard, and
 * watch lists are added and removed through the undo/redo service. Editing commands share
 * IsEditable (not password-locked and not connected to a controller), while copy and watch-list
 * commands only need IsNotProtected. Rung commands only work when the selected POU controller is
 * an IlLadderController, and the workspace receives -1 wherever no position is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.LinkedToDevice.Task;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree
{
    /// <summary>
    /// Controller of the program tree: the rules of its commands on the POUs, rungs and watch lists of
    /// the current project, which it edits through the program workspace controller.
    /// </summary>
    public class ProgramTreeController : BaseController<IProgramTreeView>
    {
        /// <summary>
        /// The most subroutines a program holds.
        /// </summary>
        public const int MaxSubroutines = 255;

        /// <summary>
        /// Resolved once, in the constructor, and used by every command.
        /// </summary>
        private readonly IProgramWorkspaceController _workspace;

        public ProgramTreeController()
        {
            this._workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // The cast succeeds only when the runtime type implements ITextBoxEditionMode;
            // otherwise nothing is registered with the undo/redo service.
            var textBoxEditionMode = this as ITextBoxEditionMode;
            if (textBoxEditionMode != null)
            {
                ServiceLocator.Current.GetInstance<IUndoRedoService>().Register(textBoxEditionMode);
            }

            // Forwards with EventArgs.Empty, so overrides of OnCurrentProjectChanged always
            // receive the same argument shape.
            SoMachineBasicContext.Instance.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "CurrentProject")
                {
                    this.OnCurrentProjectChanged(s, EventArgs.Empty);
                }
            };
        }

        #region Properties

        /// <summary>
        /// Gets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            // Read on every access, so every command follows a project switch without keeping a
            // stale project.
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Gets the state of the application.
        /// </summary>
        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        /// <summary>
        /// Gets a value indicating whether the project is open to edits (not protected).
        /// </summary>
        public bool IsNotProtected
        {
            // Throws when no project is current.
            get { return !this.CurrentProject.IsPasswordLocked; }
        }

        private bool IsEditable
        {
            // Example: while connected, PastePousCommandCanExecute is false but
            // CopySelectedPousCommandCanExecute can still be true.
            get { return this.IsNotProtected && !this.ApplicationContext.IsConnected; }
        }

        private IlLadderController SelectedIlLadder
        {
            // Null when no POU is selected or the selected one is not IL/ladder; every rung check
            // tests this first.
            get { return this._workspace.SelectedPouController as IlLadderController; }
        }

        private SoftwareConfiguration Program
        {
            get { return this.CurrentProject.SoftwareConfiguration; }
        }

        #endregion

        #region POUs

        protected bool AddNewPouCommandCanExecute()
        {
            return this.IsEditable;
        }

        protected void AddNewPouCommandExecute()
        {
            // -1 here means no position was chosen, unlike InsertGrafcetCommandExecute, which
            // passes an index.
            this._workspace.AddNewMastPou(-1);
        }

        protected bool AddNewGrafcetPouCommandCanExecute()
        {
            // Compares by the enum's order, so any level at or above ExpertIndustrial is allowed.
            return this.IsEditable && this.CurrentProject.ManagementLevel >= ControllerLevel.ExpertIndustrial;
        }

        protected void AddNewGrafcetPouCommandExecute()
        {
            this._workspace.AddNewGrafcetPou(-1);
        }

        protected bool AddNewFreePouCommandCanExecute()
        {
            // Counts every subroutine of the program, so once 255 exist, no more can be added.
            return this.IsEditable && SubroutineHelper.AllSubroutines(this.Program).Count() < MaxSubroutines;
        }

        protected void AddNewFreePouCommandExecute()
        {
            this._workspace.AddNewFreePou(-1);
        }

        /// <summary>
        /// Adds a new subroutine and makes it the POU of the fast task or of an event.
        /// </summary>
        protected void AddNewFreePouToEventOrFastCommandExecute(string eventAddress, bool isFastTask)
        {
            this._workspace.AddNewFreePou(-1);
            // The last of FreePous is taken to be the one just added; a null event address stands
            // for the fast task, as in AssignFreePouCommandExecute.
            var subroutine = this.Program.FreePous.Last();
            this._workspace.AssignSubroutine(subroutine, isFastTask ? null : eventAddress);
        }

        protected bool RenamePouCommandCommandCanExecute()
        {
            return this.IsEditable;
        }

        public bool DeleteSelectedPousCommandCanExecute()
        {
            return this.IsEditable && this._workspace.SelectedPouControllers.Count > 0;
        }

        /// <summary>
        /// Deletes the selected POUs, but not a subroutine that an event calls (the view says which).
        /// </summary>
        public void DeleteSelectedPousCommandExecute()
        {
            // Iterates a snapshot of the selection. A POU that is not a Subroutine gets null from
            // the cast and is always deletable. Each blocked subroutine shows its own error.
            var deletable = new List<PouController>();
            foreach (var controller in this._workspace.SelectedPouControllers.ToList())
            {
                var linkedElement = LinkedElement(controller.Pou as Subroutine);
                if (linkedElement != null)
                {
                    this.AttachedView.ShowSubroutineDeletionError(linkedElement);
                }
                else
                {
                    deletable.Add(controller);
                }
            }

            // Only the deletable POUs are passed, and the list may be empty.
            this._workspace.DeletePous(deletable);
        }

        /// <summary>
        /// Inserts a new Grafcet POU above the selected POU of the master task.
        /// </summary>
        protected void InsertGrafcetCommandExecute()
        {
            var selected = this._workspace.SelectedPouController;
            // IndexOf returns -1 when the selected POU is not in MastPous, the same value used
            // when nothing is selected.
            this._workspace.AddNewGrafcetPou(selected == null ? -1 : this.Program.MastPous.IndexOf(selected.Pou));
        }

        protected bool CopySelectedPousCommandCanExecute()
        {
            return this.IsNotProtected && this._workspace.SelectedPouControllers.Count > 0;
        }

        /// <summary>
        /// Puts copies of the selected POUs in the clipboard: one POU, or a list of POUs of one type.
        /// </summary>
        protected void CopySelectedPousCommandExecute()
        {
            // The Clone() results are stored, not the workspace's POU objects. pous[0] below
            // assumes the can-execute check left at least one.
            var pous = this._workspace.SelectedPouControllers.Select(c => c.Pou.Clone()).ToList();
            // A single POU is stored on its own, not in a list.
            if (pous.Count == 1)
            {
                ClipboardHelper<object>.SetClipboardData(pous[0]);
                return;
            }

            // Builds a List<T> of the first POU's runtime type and keeps only POUs of that exact
            // type. For example, selecting Grafcet, Ladder, Grafcet stores a List<GrafcetPou> of
            // two.
            var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(pous[0].GetType()));
            foreach (var pou in pous.Where(p => p.GetType() == pous[0].GetType()))
            {
                list.Add(pou);
            }

            ClipboardHelper<object>.SetClipboardData(list);
        }

        protected void CutSelectedPousCommandExecute()
        {
            // Copy runs first so the clipboard is filled before deletion; a subroutine kept by
            // DeleteSelectedPous is still copied.
            this.CopySelectedPousCommandExecute();
            this.DeleteSelectedPousCommandExecute();
        }

        protected bool PastePousCommandCanExecute()
        {
            var type = ClipboardHelper<object>.GetClipboardType();
            // For a generic type such as List<GrafcetPou>, the element type is checked; otherwise
            // the type itself. Any type assignable to ProgramOrganizationUnits passes.
            var itemType = type != null && type.IsGenericType ? type.GetGenericArguments()[0] : type;
            return this.IsEditable && itemType != null && typeof(ProgramOrganizationUnits).IsAssignableFrom(itemType);
        }

        /// <summary>
        /// Tells whether the clipboard holds Grafcet POUs.
        /// </summary>
        protected bool GrafcetInClipboard()
        {
            var type = ClipboardHelper<object>.GetClipboardType();
            // Exact type match on either the bare POU or its list form.
            return type == typeof(GrafcetPou) || type == typeof(List<GrafcetPou>);
        }

        protected void PastePousCommandToMastExecute()
        {
            this._workspace.PastePousToMast(-1);
        }

        protected void PastePousCommandToTaskFreeExecute()
        {
            this._workspace.PastePousToFree(-1);
        }

        protected void PastePousToFastCommandExecute()
        {
            // A null event address targets the fast task.
            this._workspace.PastePousToEvent(null, -1);
        }

        protected void PastePousToEventCommandExecute(string eventAddress)
        {
            this._workspace.PastePousToEvent(eventAddress, -1);
        }

        protected bool MoveSelectedPousCommandCanExecute(int deltaIndex)
        {
            // Indexes against FreePous only when every selected POU is a FreePou, otherwise
            // against MastPous. A mix therefore finds -1 for the free ones and fails. Example:
            // indexes 0 and 2 of 5 with delta -1 gives -1 and fails; with delta +1 the maximum is
            // 3, below 5, so it passes.
            var selected = this._workspace.SelectedPouControllers.Select(c => c.Pou).ToList();
            if (!this.IsEditable || selected.Count == 0)
            {
                return false;
            }

            var list = selected.All(p => p is FreePou) ? this.Program.FreePous.Cast<ProgramOrganizationUnits>().ToList() : this.Program.MastPous.ToList();
            var indexes = selected.Select(p => list.IndexOf(p)).ToList();
            return indexes.All(i => i >= 0) && indexes.Min() + deltaIndex >= 0 && indexes.Max() + deltaIndex < list.Count;
        }

        protected void MoveSelectedPousCommandExecute(int deltaIndex)
        {
            // Passes a snapshot of the selection.
            this._workspace.MovePous(this._workspace.SelectedPouControllers.ToList(), deltaIndex);
        }

        #endregion

        #region Rungs

        protected bool AddNewRungCommandCanExecute()
        {
            return this.IsEditable && this.SelectedIlLadder != null;
        }

        protected void AddNewRungCommandExecute()
        {
            this._workspace.AddNewRung(this.SelectedIlLadder, -1);
        }

        protected bool InsertRungCommandCanExecute()
        {
            // The && short-circuit ensures SelectedIlLadder is non-null before SelectedRung is
            // read.
            return this.AddNewRungCommandCanExecute() && this.SelectedIlLadder.SelectedRung != null;
        }

        /// <summary>
        /// Inserts a new rung above the selected rung.
        /// </summary>
        protected void InsertRungCommandExecute()
        {
            var pou = this.SelectedIlLadder;
            // The new rung goes at the selected rung's current index, pushing that rung down.
            this._workspace.AddNewRung(pou, pou.Pou.RungEntities.IndexOf(pou.SelectedRung.Entity));
        }

        public bool DeleteSelectedRungsCommandCanExecute()
        {
            return this.IsEditable && this.SelectedIlLadder != null && this.SelectedIlLadder.SelectedRungs.Count > 0;
        }

        public void DeleteSelectedRungsCommandExecute()
        {
            var pou = this.SelectedIlLadder;
            this._workspace.DeleteRungs(pou, pou.SelectedRungs.ToList());
        }

        protected bool CopySelectedRungsCommandCanExecute()
        {
            return this.IsNotProtected && this.SelectedIlLadder != null && this.SelectedIlLadder.SelectedRungs.Count > 0;
        }

        /// <summary>
        /// Puts copies of the selected rungs in the clipboard, in their order: one rung, or a list.
        /// </summary>
        protected void CopySelectedRungsCommandExecute()
        {
            var pou = this.SelectedIlLadder;
            // Ordered by position in the POU, not by selection order: selecting rung 3 and then
            // rung 1 copies them as 1, 3.
            var rungs = pou.SelectedRungs.Select(r => r.Entity).OrderBy(pou.Pou.RungEntities.IndexOf).Select(r => r.Clone()).ToList();
            // One rung is stored on its own and several as List<RungEntity>, the two exact types
            // PasteRungsCommandCanExecute accepts.
            ClipboardHelper<object>.SetClipboardData(rungs.Count == 1 ? (object)rungs[0] : rungs);
        }

        protected void CutSelectedRungsCommandExecute()
        {
            this.CopySelectedRungsCommandExecute();
            this.DeleteSelectedRungsCommandExecute();
        }

        protected bool PasteRungsCommandCanExecute()
        {
            var type = ClipboardHelper<object>.GetClipboardType();
            return this.IsEditable && this.SelectedIlLadder != null && (type == typeof(RungEntity) || type == typeof(List<RungEntity>));
        }

        protected void PasteRungsCommandExecute()
        {
            this._workspace.PasteRungs(this.SelectedIlLadder, -1);
        }

        /// <summary>
        /// Pasting above needs a selected rung to give the index.
        /// </summary>
        protected bool PasteRungsAboveSelectedRungCommandCanExecute()
        {
            return this.PasteRungsCommandCanExecute() && this.SelectedIlLadder.SelectedRung != null;
        }

        protected void PasteRungsAboveSelectedRungCommandExecute()
        {
            var pou = this.SelectedIlLadder;
            this._workspace.PasteRungs(pou, pou.Pou.RungEntities.IndexOf(pou.SelectedRung.Entity));
        }

        protected bool MoveSelectedRungsCommandCanExecute(int deltaIndex)
        {
            var pou = this.SelectedIlLadder;
            if (!this.IsEditable || pou == null || pou.SelectedRungs.Count == 0)
            {
                return false;
            }

            var indexes = pou.SelectedRungs.Select(r => pou.Pou.RungEntities.IndexOf(r.Entity)).ToList();
            // The whole block must stay inside the POU. Example: rungs 2 and 3 of 4 with delta +1
            // give a maximum of 4, which is not below 4, so the move fails.
            return indexes.Min() + deltaIndex >= 0 && indexes.Max() + deltaIndex < pou.Pou.RungEntities.Count;
        }

        protected void MoveSelectedRungsCommandExecute(int deltaIndex)
        {
            var pou = this.SelectedIlLadder;
            this._workspace.MoveRungs(pou, pou.SelectedRungs.ToList(), deltaIndex);
        }

        protected bool AddRungObjectsToWatchListCanExecute()
        {
            return this._workspace.AddRungObjectsToWatchListCanExecute();
        }

        /// <summary>
        /// Adds the objects the selected rungs use (their addresses) to the selected watch list.
        /// </summary>
        protected void AddRungObjectsToWatchListExecute()
        {
            this._workspace.AddRungObjectsToWatchListExecute();
        }

        #endregion

        #region Free POUs

        protected bool AssignFreePouCommandCanExecute()
        {
            // At least one free POU must exist to choose from.
            return this.IsEditable && this.Program.FreePous.Count > 0;
        }

        /// <summary>
        /// Asks which free POU the fast task (null address) or an event calls, and assigns it.
        /// </summary>
        protected void AssignFreePouCommandExecute(string eventAddress)
        {
            Subroutine current;
            if (eventAddress == null)
            {
                // For the fast task, the current POU is the first periodic POU, or null when there
                // is none.
                current = this.Program.PeriodicPous.FirstOrDefault();
            }
            else
            {
                var link = ProgramWorkspaceController.EventLink(eventAddress);
                // The link's first item is invoked to get the subroutine name, which is then
                // looked up among the program's subroutines. An unlinked event leaves the current
                // POU null.
                current = link == null ? null : SubroutineHelper.FindSubroutineByName(link.Item1(), this.Program);
            }

            var choices = this.Program.FreePous.Cast<Subroutine>().ToList();
            // When the dialog returns null, the subroutine double-clicked in the last selection is
            // used instead.
            var chosen = this.AttachedView.AskFreePouSelection(choices, current) ?? this.AttachedView.GetFreePouSelectionByDoubleClick();
            // Assigns only a real change to a subroutine among the free POUs, so picking the
            // current one does nothing.
            if (chosen != null && chosen != current && choices.Contains(chosen))
            {
                this._workspace.AssignSubroutine(chosen, eventAddress);
            }
        }

        protected bool UnassignFreePouCommandForFastTaskCanExecute()
        {
            return this.IsEditable && this.Program.PeriodicPous.Count > 0;
        }

        protected bool UnassignFreePouCommandForEventCanExecute()
        {
            return this.IsEditable && this.Program.EventPous.Count > 0;
        }

        protected void UnassignFreePouCommandExecute(Subroutine subroutine)
        {
            // A null subroutine is ignored.
            if (subroutine != null)
            {
                this._workspace.UnassignSubroutine(subroutine);
            }
        }

        #endregion

        #region Watch lists

        protected bool AddNewWatchListCommandCanExecute()
        {
            return this.IsNotProtected;
        }

        /// <summary>
        /// Adds a watch list named after the first free number.
        /// </summary>
        protected void AddNewWatchListCommandExecute()
        {
            var lists = this.Program.WatchLists;
            // Takes the smallest unused number. Example: with WatchList1 and WatchList3 present,
            // the new list is WatchList2.
            var number = 1;
            while (lists.Any(w => w.Name == "WatchList" + number))
            {
                number++;
            }

            var watchList = new WatchListEntity { Name = "WatchList" + number };
            // The undo action removes the same instance that was added.
            ServiceLocator.Current.GetInstance<IUndoRedoService>().Do(() => lists.Add(watchList), () => lists.Remove(watchList));
        }

        protected bool RemoveWatchListCommandCanExecute(Guid watchListId)
        {
            return this.IsNotProtected && this.Program.WatchLists.Any(w => w.Id == watchListId);
        }

        protected void RemoveWatchListCommandExecute(Guid watchListId)
        {
            var lists = this.Program.WatchLists;
            // First throws if the id is missing, which RemoveWatchListCommandCanExecute guards
            // against. The index is taken before removal so that undo reinserts the list at its
            // old place.
            var watchList = lists.First(w => w.Id == watchListId);
            var index = lists.IndexOf(watchList);
            ServiceLocator.Current.GetInstance<IUndoRedoService>().Do(() => lists.Remove(watchList), () => lists.Insert(index, watchList));
        }

        public bool RemoveSelectedWatchListCommandCanExecute()
        {
            var selected = this._workspace.WatchListController.SelectedWatchList;
            // The null check comes before Entity is read.
            return selected != null && this.RemoveWatchListCommandCanExecute(selected.Entity.Id);
        }

        public void RemoveSelectedWatchListCommandExecute()
        {
            var selected = this._workspace.WatchListController.SelectedWatchList;
            // The selection is cleared first so the watch list controller is not left pointing at
            // the list being removed.
            this._workspace.WatchListController.SelectedWatchList = null;
            this.RemoveWatchListCommandExecute(selected.Entity.Id);
        }

        #endregion

        /// <summary>
        /// Called when another project becomes the current one.
        /// </summary>
        protected virtual void OnCurrentProjectChanged(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Returns where the subroutine is linked, or null when nothing links it. Devices are
        /// searched in order, and within each device the digital inputs come before the high speed
        /// counter thresholds; the first match wins.
        /// </summary>
        private static string LinkedElement(Subroutine subroutine)
        {
            if (subroutine == null)
            {
                return null;
            }

            foreach (var device in SubroutineHelper.Devices())
            {
                var input = device.DigitalInputs.FirstOrDefault(i => i.SubroutineNumber == subroutine.LinkName);
                if (input != null)
                {
                    return input.Address;
                }

                foreach (var counter in device.HighSpeedCounters)
                {
                    var threshold = counter.Thresholds.FirstOrDefault(t => t.SubroutineNumber == subroutine.LinkName);
                    if (threshold != null)
                    {
                        // Example: threshold index 1 on a counter at address A gives "A.TH1".
                        return counter.Address + ".TH" + threshold.Index;
                    }
                }
            }

            // No link was found, so the subroutine can be deleted.
            return null;
        }
    }
}
