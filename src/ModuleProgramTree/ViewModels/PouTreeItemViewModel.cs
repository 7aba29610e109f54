/*
 * Base for program-tree nodes that represent a POU, linking a node to its PouController.
 * Construction copies the POU's Id and PouStatus and subscribes to PropertyChanged on both the
 * controller and the POU. Derived classes override the two virtual handlers to refresh labels and
 * status. UnsubscribeEvent removes both subscriptions. One constructor requires a controller and
 * takes the POU's name; the other accepts a null controller and an explicit name.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public abstract class PouTreeItemViewModel : ProgramTreeItemViewModel, IPouTreeItemViewModel
    {
        /// <summary>
        /// Null only when the second constructor was given no controller; Pou then returns null
        /// too.
        /// </summary>
        private readonly PouController _pouController;

        public ProgramOrganizationUnits Pou
        {
            get
            {
                return _pouController == null ? null : _pouController.Pou;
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

        /// <summary>
        /// Precedence: an event node without a controller is red even when selected, then selected
        /// nodes are white, otherwise BlackColor.
        /// </summary>
        public SolidColorBrush TextColor
        {
            get
            {
                if (Type == ProgramTreeItemType.EventNode
                    && _pouController == null)
                {
                    return Brushes.Red;
                }

                if (IsSelected)
                {
                    return Brushes.White;
                }

                return BlackColor;
            }
        }

        /// <summary>
        /// The controller must not be null, because its POU name is read for the base constructor
        /// before any check.
        /// </summary>
        protected PouTreeItemViewModel(ITreeNodeViewModel parent, PouController pouController, ProgramTreeItemType programTreeItemType, bool isEditable)
            : base(parent, pouController.Pou.Name, programTreeItemType, isEditable)
        {
            _pouController = pouController;
            Id = _pouController.Pou.Id;
            MessageLevel = _pouController.PouStatus;
            _pouController.PropertyChanged += OnIlLadderPouControllerPropertyChanged;
            _pouController.Pou.PropertyChanged += OnPouPropertyChanged;
        }

        /// <summary>
        /// With a null controller, Id and MessageLevel keep their base defaults and no handlers are
        /// attached.
        /// </summary>
        protected PouTreeItemViewModel(ITreeNodeViewModel parent, PouController pouController, ProgramTreeItemType programTreeItemType, bool isEditable, string name)
            : base(parent, name, programTreeItemType, isEditable)
        {
            _pouController = pouController;
            if (_pouController != null)
            {
                Id = _pouController.Pou.Id;
                MessageLevel = _pouController.PouStatus;
                _pouController.PropertyChanged += OnIlLadderPouControllerPropertyChanged;
                _pouController.Pou.PropertyChanged += OnPouPropertyChanged;
            }
        }

        /// <summary>
        /// Writes tree edits into the POU; derived handlers copy the POU's Name back when its Name
        /// change is raised.
        /// </summary>
        protected override void OnNameChanged(string newName)
        {
            if (_pouController != null)
            {
                _pouController.Pou.Name = newName;
            }
        }

        /// <summary>
        /// Only PouStatus is mirrored; other controller property changes are ignored here.
        /// </summary>
        protected virtual void OnIlLadderPouControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var controller = sender as PouController;
            if (controller != null)
            {
                if (e.PropertyName == "PouStatus")
                {
                    MessageLevel = controller.PouStatus;
                }
            }
        }

        /// <summary>
        /// Empty by default, so derived overrides may call it or not with no effect.
        /// </summary>
        protected virtual void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Wraps non-empty text with ParenthesisTemplate; null or empty input returns String.Empty,
        /// so no empty parentheses appear.
        /// </summary>
        protected static string FormatDetails(string detailsString)
        {
            if (!String.IsNullOrEmpty(detailsString))
            {
                return String.Format(LocalizationResources.ParenthesisTemplate, detailsString);
            }

            return String.Empty;
        }

        /// <summary>
        /// Detaches exactly the handlers attached in the constructors; the null check matches the
        /// constructor that allows no controller.
        /// </summary>
        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            if (_pouController != null)
            {
                _pouController.PropertyChanged -= OnIlLadderPouControllerPropertyChanged;
                _pouController.Pou.PropertyChanged -= OnPouPropertyChanged;
            }
        }
    }
}
