/*
 * Two Prism events, one for a selection in the program tree and one for a change of program
 * workspace view, carry the same mutable payload describing the chosen tree item, its parent and
 * whether an assistant should open.
 */
using System;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramTreeSelectionChangeEvent : CompositePresentationEvent<ProgramTreeSelectionChangeEventArgs>
    {
    }

    /// <summary>
    /// Shares its payload type with the selection event, so subscribers tell the two apart by the
    /// event they subscribed to, not by the arguments.
    /// </summary>
    public class ProgramWorkspaceViewChangedEvent : CompositePresentationEvent<ProgramTreeSelectionChangeEventArgs>
    {
    }

    public class ProgramTreeSelectionChangeEventArgs : EventArgs
    {
        private ProgramTreeItemType _programTreeItemType;
        private string _treeItemName;
        private string _parentName;
        private string _selectedViewModelObject;
        private bool _openAssistant;

        public ProgramTreeItemType ProgramTreeItemType
        {
            get { return _programTreeItemType; }
            set { _programTreeItemType = value; }
        }

        public string TreeItemName
        {
            get { return _treeItemName; }
            set { _treeItemName = value; }
        }

        public string ParentName
        {
            get { return _parentName; }
            set { _parentName = value; }
        }

        public string SelectedViewModelObject
        {
            get { return _selectedViewModelObject; }
            set { _selectedViewModelObject = value; }
        }

        public bool OpenAssistant
        {
            get { return _openAssistant; }
            set { _openAssistant = value; }
        }

        /// <summary>
        /// Starts every field at a neutral value, so subscribers never see null strings unless a
        /// publisher assigns null: type None, empty names and the assistant closed.
        /// </summary>
        public ProgramTreeSelectionChangeEventArgs()
        {
            _programTreeItemType = ProgramTreeItemType.None;
            _treeItemName = String.Empty;
            _parentName = String.Empty;
            _selectedViewModelObject = String.Empty;
            _openAssistant = false;
        }
    }
}
