/*
 * Shows a program-tree node for an IL/Ladder POU, a subroutine, or a Grafcet step POU, and keeps
 * its label and status in step with the controller. Each public constructor first chains through
 * the private one to the base. It then subscribes to the POU's rung collection and sets the label.
 * Subroutines get a number suffix, step POUs a step-number prefix, and other POUs an index prefix.
 * Status follows the controller's PouStatus, except that a non-transition step POU with no rungs
 * is forced to Error. UnsubscribeEvent removes the rung-collection handler along with the base
 * subscriptions.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class IlLadderPouTreeItemViewModel : PouTreeItemViewModel
    {
        /// <summary>
        /// Refers to the same controller as the base PouController but typed as IlLadderController,
        /// so Pou.RungEntities can be reached; the step constructor stores a StepPouController
        /// here.
        /// </summary>
        private readonly IlLadderController _ilLadderController;

        public IlLadderPouTreeItemViewModel(ITreeNodeViewModel parent, IlLadderController ilLadderPouController, bool isEditable)
            : this(parent, ilLadderPouController, ProgramTreeItemType.IlLadderPouNode, isEditable)
        {
            _ilLadderController = ilLadderPouController;
            // This handler is detached in UnsubscribeEvent; without that call the rung collection
            // keeps this node alive.
            _ilLadderController.Pou.RungEntities.CollectionChanged += OnRungEntitiesCollectionChanged;
            var subroutine = PouController.Pou as Subroutine;
            if (subroutine != null)
            {
                // Subroutines show their number in parentheses after the name, and the early
                // return leaves TextBefore unset, so they get no index prefix.
                TextAfter = FormatDetails(String.Format(CultureInfo.InvariantCulture, Resources.LocalizationResources.SrNumberTemplate, subroutine.Number));
                return;
            }

            TextBefore = String.Format(CultureInfo.CurrentUICulture, string.IsNullOrEmpty(PouController.Pou.Name) ? LocalizationResources.PouIndexWithoutNameTemplate : LocalizationResources.PouIndexTemplate, PouController.Pou.PouIndex);
        }

        public IlLadderPouTreeItemViewModel(ITreeNodeViewModel parent, StepPouController stepPouController, bool isEditable)
            : this(parent, stepPouController, ProgramTreeItemType.StepPouNode, isEditable)
        {
            _ilLadderController = stepPouController;
            _ilLadderController.Pou.RungEntities.CollectionChanged += OnRungEntitiesCollectionChanged;
            if (stepPouController != null)
            {
                // The cast requires a step controller's POU to be a GrafcetStepPou.
                TextBefore = String.Format(LocalizationResources.GrafcetStepIndexTemplate, ((GrafcetStepPou)_ilLadderController.Pou).StepNumber);
            }
        }

        /// <summary>
        /// Only forwards to the base; the typed field and the rung subscription are set by the
        /// public constructors after this runs.
        /// </summary>
        private IlLadderPouTreeItemViewModel(ITreeNodeViewModel parent, PouController ilLadderPouController, ProgramTreeItemType programTreeItemType, bool isEditable)
            : base(parent, ilLadderPouController, programTreeItemType, isEditable)
        {
        }

        /// <summary>
        /// Replaces the base PouStatus handling so empty step POUs can be flagged.
        /// </summary>
        protected override void OnIlLadderPouControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var controller = sender as PouController;
            if (controller != null)
            {
                if (e.PropertyName == "PouStatus")
                {
                    var controllerAsStepPouController = controller as StepPouController;
                    // A step POU that is not a transition and has zero rungs shows Error whatever
                    // PouStatus says, e.g. an empty step with PouStatus Warning still displays
                    // Error.
                    if (controllerAsStepPouController != null && !(controller is TransitionPouController) && !controllerAsStepPouController.Rungs.Any())
                    {
                        MessageLevel = Entities.Program.MessageLevel.Error;
                        return;
                    }

                    MessageLevel = controller.PouStatus;
                    return;
                }

                // Property names other than PouStatus go to the base handler.
                base.OnIlLadderPouControllerPropertyChanged(sender, e);
            }
        }

        protected override void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // In PouTreeItemViewModel the base handler is empty, so this call does nothing unless
            // an intermediate override is added.
            base.OnPouPropertyChanged(sender, e);
            var pouOrganizationUnits = sender as ProgramOrganizationUnits;
            if (pouOrganizationUnits != null)
            {
                var subroutine = pouOrganizationUnits as Subroutine;
                if (e.PropertyName == "Name")
                {
                    Name = PouController.Pou.Name;
                    if (subroutine != null)
                    {
                        SubroutineHelper.UpdateSubroutineNameInLinkedObject(subroutine);
                    }
                }

                // Any of these properties can change the label; subroutines leave here because
                // their label is TextAfter, which changes only on Number.
                if (e.PropertyName == "PouIndex" || e.PropertyName == "Name" || e.PropertyName.Equals("StepNumber"))
                {
                    if (subroutine != null)
                    {
                        return;
                    }

                    // Step POUs keep a step-number prefix rather than an index prefix, using the
                    // same cast as the constructor.
                    if (PouController is StepPouController)
                    {
                        TextBefore = String.Format(LocalizationResources.GrafcetStepIndexTemplate, ((GrafcetStepPou)PouController.Pou).StepNumber);
                        return;
                    }

                    TextBefore = String.Format(CultureInfo.CurrentUICulture, string.IsNullOrEmpty(PouController.Pou.Name) ? LocalizationResources.PouIndexWithoutNameTemplate : LocalizationResources.PouIndexTemplate, PouController.Pou.PouIndex);
                }
                else
                {
                    // A subroutine renumbering rebuilds the parenthesised number after the name.
                    if (e.PropertyName == "Number" && subroutine != null)
                    {
                        TextAfter = FormatDetails(String.Format(CultureInfo.InvariantCulture, Resources.LocalizationResources.SrNumberTemplate, subroutine.Number));
                    }
                }
            }
        }

        /// <summary>
        /// Only ever raises the level to Error when a step POU's rungs become empty; adding rungs
        /// back does not clear it here, only a later PouStatus change does.
        /// </summary>
        private void OnRungEntitiesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var stepPouController = PouController as StepPouController;
            if (stepPouController != null && !stepPouController.Rungs.Any())
            {
                MessageLevel = Entities.Program.MessageLevel.Error;
            }
        }

        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            if (_ilLadderController != null)
            {
                _ilLadderController.Pou.RungEntities.CollectionChanged -= OnRungEntitiesCollectionChanged;
            }
        }
    }
}
