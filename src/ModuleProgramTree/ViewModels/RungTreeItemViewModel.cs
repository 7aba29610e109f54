/*
 * Base for program-tree nodes that represent a rung, holding the rung's controller and the owning
 * POU's controller. The constructor takes the rung entity's Name, Id and the controller's
 * RungStatus, then subscribes to PropertyChanged on both the entity and the rung controller. Names
 * flow both ways between the node and the entity, and RungStatus changes become MessageLevel. The
 * POU controller is only stored and exposed, with no subscriptions.
 */
using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public abstract class RungTreeItemViewModel : ProgramTreeItemViewModel, IRungTreeItemViewModel
    {
        private readonly RungController _rungController;
        /// <summary>
        /// May be null, in which case Pou returns null; no events of this controller are handled.
        /// </summary>
        private readonly PouController _pouController;

        public ProgramOrganizationUnits Pou
        {
            get
            {
                if (_pouController == null)
                {
                    return null;
                }

                return _pouController.Pou;
            }
        }

        public PouController PouController
        {
            get
            {
                return _pouController;
            }
        }

        public ProgramTreeItemType ProgramTreeItemType
        {
            get
            {
                return Type;
            }
        }

        public RungEntity RungEntity
        {
            get
            {
                if (_rungController == null)
                {
                    return null;
                }

                return _rungController.Entity;
            }
        }

        public RungController RungController
        {
            get
            {
                return _rungController;
            }
        }

        /// <summary>
        /// rungController must not be null, since its entity name is read for the base constructor;
        /// pouController may be null.
        /// </summary>
        protected RungTreeItemViewModel(ITreeNodeViewModel parent, RungController rungController, PouController pouController, ProgramTreeItemType type, bool isEditable)
         : base(parent, rungController.Entity.Name, type, isEditable)
        {
            _rungController = rungController;
            _pouController = pouController;
            Id = _rungController.Entity.Id;
            MessageLevel = _rungController.RungStatus;
            // Both handlers are detached in UnsubscribeEvent; until then the entity and controller
            // keep this node alive.
            _rungController.Entity.PropertyChanged += OnRungPropertyChanged;
            _rungController.PropertyChanged += RungControllerPropertyChanged;
        }

        /// <summary>
        /// The field is non-null after construction, so tree edits always reach the rung entity,
        /// whose Name change then returns through OnRungPropertyChanged.
        /// </summary>
        protected override void OnNameChanged(string newName)
        {
            if (_rungController != null)
            {
                _rungController.Entity.Name = newName;
            }
        }

        /// <summary>
        /// Only Name is handled here; derived classes call this first and then react to further
        /// properties.
        /// </summary>
        protected virtual void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var rungEntity = sender as RungEntity;
            if (rungEntity != null)
            {
                if (e.PropertyName == "Name")
                {
                    Name = _rungController.Entity.Name;
                }
            }
        }

        /// <summary>
        /// Private, so derived classes cannot change how RungStatus maps to MessageLevel.
        /// </summary>
        private void RungControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RungController rungController = sender as RungController;
            if (rungController != null)
            {
                if (e.PropertyName == "RungStatus")
                {
                    MessageLevel = rungController.RungStatus;
                }
            }
        }

        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            // No null check is needed here, since the constructor already required a non-null rung
            // controller.
            _rungController.Entity.PropertyChanged -= OnRungPropertyChanged;
            _rungController.PropertyChanged -= RungControllerPropertyChanged;
        }
    }
}
