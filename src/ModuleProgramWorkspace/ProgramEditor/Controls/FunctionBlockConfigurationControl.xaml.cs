/*
 * Sizes a function block's configuration control from the LadderFunctionBlockViewModel supplied as
 * its DataContext, scaling the block's width and height units to pixels.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Interaction logic for FunctionBlockConfigurationControl.xaml
    /// </summary>
    public partial class FunctionBlockConfigurationControl : UserControl
    {
        #region Private fields
        private readonly ISoMachineBasicContext _projectContext;

        private LadderFunctionBlockViewModel _basedLadderElementViewModel;
        #endregion

        #region Constructors
        public FunctionBlockConfigurationControl()
        {
            InitializeComponent();
            _projectContext = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region Event Handlers
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext, including null, clears the stored view model and leaves the
            // current size as it is.
            _basedLadderElementViewModel = e.NewValue as LadderFunctionBlockViewModel;
            if (_basedLadderElementViewModel == null)
            {
                return;
            }

            // Each width unit is 70 pixels and each height unit 58, so a block 2 wide and 3 high
            // becomes 140 by 174.
            this.Width = 70 * _basedLadderElementViewModel.Width;
            this.Height = 58 * _basedLadderElementViewModel.Height;
        }
        #endregion
    }
}
