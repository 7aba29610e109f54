/*
 * A WPF toolbar control for the IL and LD editors that takes its IlLadderController from the
 * DataContext and opens a menu whenever that controller raises OpenLadderMenuRequested. Opening
 * menus and key-up handling on menu items are both handed to ProgramEditorToolbarHelper, with the
 * toolbar passed in. The menu headers and first items are exposed through public properties. On
 * each load it also places a tooltip adorner, built from a resource template, over the enclosing
 * PouView.
 */
#region "Imports"

using DevExpress.Xpf.Core;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    /// <summary>
    /// Toolbar for the IL and LD editors for which provides the American notation
    /// </summary>
    public partial class ProgramEditorAmericanToolbar : UserControl, IProgramEditorToolbar
    {
        #region "Fields"

        /// <summary>
        /// Held so the event subscription can be removed from this same instance when the
        /// DataContext changes.
        /// </summary>
        private IlLadderController _ilLadderController;

        /// <summary>
        /// Kept so that a later Loaded can remove the previous adorner from its layer before adding
        /// a new one.
        /// </summary>
        private Adorner _toolTipAdorner;

        #endregion

        #region "Properties"

        /// <summary>
        /// Gets the IL/Ladder controller.
        /// </summary>
        /// <value>The IL/Ladder controller.</value>
        public IlLadderController IlLadderController
        {
            get
            {
                return _ilLadderController;
            }
        }

        /// <summary>
        /// Returns the named element generated from the XAML, which is null until
        /// InitializeComponent has run.
        /// </summary>
        public MenuItem FunctionBlocksMenuHeader
        {
            get
            {
                return functionBlocksMenuHeader;
            }
        }

        
        public MenuItem XorMenuHeader
        {
            get
            {
                return xorMenuHeader;
            }
        }

        public MenuItem OtherMenuHeader
        {
            get
            {
                return otherMenuHeader; 
            }
        }

        public MenuItem FirstFunctionBlockMenuItem
        {
            get
            {
                return firstFunctionBlockMenuItem; 
            }
        }

        public MenuItem FirstXorMenuItem
        {
            get
            {
                return firstXorMenuItem; 
            }
        }

        public MenuItem FirstOtherMenuItem
        {
            get
            {
                return firstOtherMenuItem; 
            }
        }

        #endregion 

        #region "Methods"

        /// <summary>
        /// Initializes a new instance of the class <see cref="ProgramEditorAmericanToolbar" />.
        /// </summary>
        public ProgramEditorAmericanToolbar()
        {
            // Creates the named menu elements, so it must come before anything that uses them.
            InitializeComponent();
            this.InitializeMenus();
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Loaded can fire again when the control re-enters the visual tree, so the old adorner
            // is removed first; otherwise overlays would pile up on the PouView.
            if (_toolTipAdorner != null)
            {
                AdornerLayer oldAdornerLayer = AdornerLayer.GetAdornerLayer(_toolTipAdorner.AdornedElement);
                if (oldAdornerLayer != null)
                {
                    oldAdornerLayer.Remove(_toolTipAdorner);
                }
                _toolTipAdorner = null;
            }

            // The adorner is attached to the surrounding PouView rather than to the toolbar, so it
            // can cover the editor area.
            var pou = TreeHelper.FindVisualAncestor<PouView>(this);
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(pou);

            // FindResource throws if the key cannot be resolved; LoadContent builds a fresh
            // element tree for each new adorner.
            DataTemplate dataTemplate = (DataTemplate)FindResource("AmericanToolBarToolTipTemplate");
            UserControl userControl = new UserControl();
            userControl.Content = dataTemplate.LoadContent();
            
            _toolTipAdorner = new AdornerContainer(pou, userControl);
            adornerLayer.Add(_toolTipAdorner);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing first keeps an earlier controller from calling into this toolbar; a
            // non-controller DataContext leaves the field null and no subscription.
            if (_ilLadderController != null)
            {
                _ilLadderController.OpenLadderMenuRequested -= OnOpenMenuRequested;
            }

            _ilLadderController = DataContext as IlLadderController;

            if (_ilLadderController != null)
            {
                _ilLadderController.OpenLadderMenuRequested += OnOpenMenuRequested;
            }
        }

        private void OnOpenMenuRequested(object sender, ProgramLadderToolbarEventArgs eventArgs)
        {
            ProgramEditorToolbarHelper.OpenMenu(this, eventArgs.LadderAction);
        }

        private void OnMenuItemKeyUp(object sender, KeyEventArgs e)
        {
            // The helper's return value decides whether routing of this KeyUp stops here; sender
            // becomes null if it is not a MenuItem.
            e.Handled = ProgramEditorToolbarHelper.HandleKeyUp(this, e.Key, sender as MenuItem);
        }
        #endregion
    }
}
