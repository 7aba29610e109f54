/*
 * Shows a program-tree node for an event source, either a discrete input or a threshold of a
 * high-speed counter, linked to an IL/Ladder controller that may be absent. Both public
 * constructors build the event's address and pass the source's subroutine number as the node's
 * name to a private constructor. That constructor uses the base constructor that accepts a null
 * controller. The address is shown before the name, and a missing controller gives the node a
 * warning level. Renames of the attached POU are copied into the node's Name.
 */
using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class EventNodeTreeItemViewModel : PouTreeItemViewModel
    {
        /// <summary>
        /// Set once at construction, so a later change to the source's address does not refresh
        /// this node or its TextBefore.
        /// </summary>
        private readonly string _eventAddress;

        public string EventAddress
        {
            get
            {
                return _eventAddress;
            }
        }

        public EventNodeTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, DiscretInput discretInput)
            : this(parent, ilLadderPouController, discretInput.Address, ProgramTreeItemType.EventNode, false, discretInput.SubroutineNumber)
        {
        }

        /// <summary>
        /// The address is the counter's address followed by ".TH" and the threshold index, so
        /// threshold index 2 yields an address ending in ".TH2".
        /// </summary>
        public EventNodeTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, Threshold threshold, HighSpeedCounter highSpeedCounter)
            : this(parent, ilLadderPouController, highSpeedCounter.Address + ".TH" + threshold.Index, ProgramTreeItemType.EventNode, false, threshold.SubroutineNumber)
        {
        }

        /// <summary>
        /// Both public callers pass false for isEditable and the source's SubroutineNumber as the
        /// displayed name.
        /// </summary>
        private EventNodeTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, string address, ProgramTreeItemType programTreeItemType, bool isEditable, string name)
            : base(parent, ilLadderPouController, programTreeItemType, isEditable, name)
        {
            _eventAddress = address;
            TextBefore = String.Format(LocalizationResources.treeviewEventTemplate, _eventAddress);
            // With no controller the base registers no handlers, so this node never receives POU
            // change events; the base TextColor also shows such event nodes in red.
            if (PouController == null)
            {
                MessageLevel = Entities.Program.MessageLevel.Warning;
            }
        }

        protected override void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var pouOrganizationUnits = sender as ProgramOrganizationUnits;
            // Only Name changes are handled here; all other POU properties are ignored for event
            // nodes.
            if (pouOrganizationUnits != null
                && e.PropertyName == "Name"
                && PouController != null)
            {
                Name = PouController.Pou.Name;
                var subroutineObject = pouOrganizationUnits as Subroutine;
                // Only Subroutine POUs are passed to the helper; other POU kinds just update Name.
                if (subroutineObject != null)
                {
                    SubroutineHelper.UpdateSubroutineNameInLinkedObject(subroutineObject);
                }
            }
        }
    }
}
