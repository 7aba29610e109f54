using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The program of the current project as the workspace edits it: a controller per POU, the
    /// selected POUs, and the edits of the POU lists (each one recorded for undo).
    /// </summary>
    public interface IProgramWorkspaceController : INotifyPropertyChanged
    {
        /// <summary>Gets how the constant objects grid shows the constant memory (words, double words, floats).</summary>
        MemoryObjectRepresentation MemoryObjectRepresentation { get; }

        /// <summary>Gets a value indicating whether the project is protected or connected: the object grids are then read-only but for what may change online.</summary>
        bool IsLockedOrConnected { get; }

        /// <summary>Gets the kind of objects the object configuration shows.</summary>
        ProgramTreeItemType SelectedMappingType { get; }

        /// <summary>Tells whether a change of the object configuration can be sent to the connected controller now.</summary>
        bool CanSendConfigurationModificationOnline();

        /// <summary>
        /// Gets the POU controllers: the master task's POUs in their order, then the subroutines.
        /// </summary>
        ObservableCollection<PouController> PouControllers { get; }

        /// <summary>
        /// Gets or sets the selected POU; setting it makes it the only selected POU.
        /// </summary>
        PouController SelectedPouController { get; set; }

        /// <summary>
        /// Gets the selected POUs.
        /// </summary>
        ObservableCollection<PouController> SelectedPouControllers { get; }

        /// <summary>
        /// Gets the controller of the watch lists.
        /// </summary>
        WatchListController WatchListController { get; }

        PouController GetPouController(Guid pouId);

        IlLadderController GetPouController(IlLadderPou pou);

        GrafcetController GetPouController(GrafcetPou pou);

        /// <summary>
        /// Gets the selected rung of the selected POU.
        /// </summary>
        RungController GetSelectedRungController();

        /// <summary>
        /// Makes a POU the selected one; keepSelection keeps the other selected POUs.
        /// </summary>
        void SelectPou(PouController pouController, bool keepSelection);

        /// <summary>
        /// Adds a POU to the selected POUs, or takes it out of them.
        /// </summary>
        void ToggleSelectionOnPou(PouController pouController);

        /// <summary>
        /// Adds a new IL/ladder POU to the master task at an index (at the end for -1).
        /// </summary>
        void AddNewMastPou(int index);

        /// <summary>
        /// Adds a new Grafcet POU to the master task at an index (at the end for -1).
        /// </summary>
        void AddNewGrafcetPou(int index);

        /// <summary>
        /// Adds a new free POU at an index (at the end for -1).
        /// </summary>
        void AddNewFreePou(int index);

        /// <summary>
        /// Pastes the POUs of the clipboard in the master task at an index (at the end for -1).
        /// </summary>
        void PastePousToMast(int index);

        /// <summary>
        /// Pastes the POUs of the clipboard among the free POUs at an index (at the end for -1).
        /// </summary>
        void PastePousToFree(int index);

        /// <summary>
        /// Pastes the POU of the clipboard as the subroutine of an event (of the fast task for a null address).
        /// </summary>
        void PastePousToEvent(string eventAddress, int index);

        /// <summary>
        /// Deletes POUs from their task.
        /// </summary>
        void DeletePous(IEnumerable<PouController> pouControllers);

        /// <summary>
        /// Moves POUs of the master task or free POUs by a number of places.
        /// </summary>
        void MovePous(IEnumerable<PouController> pouControllers, int delta);

        /// <summary>
        /// Adds a new rung to a POU at an index (at the end for -1), and selects it.
        /// </summary>
        void AddNewRung(IlLadderController pouController, int index);

        /// <summary>
        /// Deletes rungs from their POU.
        /// </summary>
        void DeleteRungs(IlLadderController pouController, IEnumerable<RungController> rungs);

        /// <summary>
        /// Pastes the rungs of the clipboard in a POU at an index (at the end for -1).
        /// </summary>
        void PasteRungs(IlLadderController pouController, int index);

        /// <summary>
        /// Moves rungs of a POU by a number of places.
        /// </summary>
        void MoveRungs(IlLadderController pouController, IEnumerable<RungController> rungs, int delta);

        /// <summary>
        /// Makes a subroutine the POU of the fast task (null address) or of an event.
        /// </summary>
        void AssignSubroutine(Subroutine subroutine, string eventAddress);

        /// <summary>
        /// Makes the POU of the fast task or of an event a free POU again.
        /// </summary>
        void UnassignSubroutine(Subroutine subroutine);

        /// <summary>
        /// Tells whether the objects of the selected rungs can be added to the selected watch list.
        /// </summary>
        bool AddRungObjectsToWatchListCanExecute();

        /// <summary>
        /// Adds the objects the selected rungs use (their addresses) to the selected watch list.
        /// </summary>
        void AddRungObjectsToWatchListExecute();
    }
}
