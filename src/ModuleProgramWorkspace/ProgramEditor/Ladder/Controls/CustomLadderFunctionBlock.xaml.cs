/*
 * Sizes a ladder function block to the grid cells given by its LadderFunctionBlockViewModel, and
 * on double-click asks the enclosing workspace presenter to show the block's address.
 * OnApplyTemplate first looks up the named template parts, then sizes the grid from the
 * DataContext. The sizing expects every one of those parts to exist in the template. The Loaded
 * and Unloaded handlers attach and detach the double-click handler, so it only responds while the
 * control is in the visual tree.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
	public class CustomLadderFunctionBlock : DropableConfigurationFromWorkspaceView
	{
		static CustomLadderFunctionBlock()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderFunctionBlock), new FrameworkPropertyMetadata(typeof(CustomLadderFunctionBlock)));
		}

		private LadderFunctionBlockViewModel _viewModel = null;
		private Grid _mainGrid;
		private Border _mainGridBorder;
		private ItemsControl _inputsCtrl;
		private ItemsControl _outputsCtrl;
		private Border _stackedBorder;
		private FunctionBlockProperties _fbPropertiesCtrl;
		private StackPanel _editableProperties;
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_mainGrid = Template.FindName("mainGrid", this) as Grid;
			_mainGridBorder = Template.FindName("mainGridBorder", this) as Border;
			_inputsCtrl = Template.FindName("inputsCtrl", this) as ItemsControl;
			_outputsCtrl = Template.FindName("outputsCtrl", this) as ItemsControl;
			_stackedBorder = Template.FindName("stackedBorder", this) as Border;
			_fbPropertiesCtrl = Template.FindName("fbPropertiesCtrl", this) as FunctionBlockProperties;
			_editableProperties = Template.FindName("editableProperties", this) as StackPanel;
            Loaded += OnLoaded;
			Unloaded += OnUnloaded;
			// Sizing happens only here, from whatever DataContext is set when the template is
			// applied.
			InitializeFromDataContext();
		}

		private void InitializeFromDataContext()
		{
			_viewModel = DataContext as LadderFunctionBlockViewModel;
			if (_viewModel != null)
			{
				int nbRows = _mainGrid.RowDefinitions.Count;
				// With 3 template rows and Height 1, rows 1 and 2 get MaxHeight 0 and collapse but
				// stay in the grid. With Height 5, two rows are added that copy row 0's height, so
				// this branch needs at least one row.
				if (_viewModel.Height < nbRows)
				{
					for (int i = _viewModel.Height; i < nbRows; i++)
					{
						_mainGrid.RowDefinitions[i].MaxHeight = 0;
					}
				}
				else if (_viewModel.Height > nbRows)
				{
					for (int i = 0; i < _viewModel.Height - nbRows; i++)
					{
						_mainGrid.RowDefinitions.Add(new RowDefinition { Height = _mainGrid.RowDefinitions[0].Height });
					}
				}
				// Spanning all Height rows makes the border, the input and output lists and the
				// property panel stretch over the whole block.
				_mainGridBorder.SetValue(Grid.RowSpanProperty, _viewModel.Height);
				_inputsCtrl.SetValue(Grid.RowSpanProperty, _viewModel.Height);
				_outputsCtrl.SetValue(Grid.RowSpanProperty, _viewModel.Height);
				_stackedBorder.SetValue(Grid.RowSpanProperty, _viewModel.Height);
				_fbPropertiesCtrl.SetValue(Grid.RowSpanProperty, _viewModel.Height);

				// Each width cell is 80 units and the width only grows. Width 2 gives 160, but a
				// grid already 200 wide keeps 200.
				int mainWidth = 80 * _viewModel.Width;
				_mainGrid.Width = _mainGrid.Width < mainWidth ? mainWidth : _mainGrid.Width;
				// Uses half the block width, so Width 2 raises MaxWidth to at least 80.
				int pprWidth = (80 * _viewModel.Width) / 2;
				_editableProperties.MaxWidth = _editableProperties.MaxWidth < pprWidth ? pprWidth : _editableProperties.MaxWidth;
			}
		}

		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			MouseDoubleClick -= OnDoubleClick;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			MouseDoubleClick += OnDoubleClick;
		}

		private void OnDoubleClick(object sender, MouseButtonEventArgs e)
		{
            // This checks BaseObject, but the address shown comes from Descriptor.
            if (_viewModel != null && _viewModel.BaseObject != null)
            {
                // Walks up the visual tree to the workspace view. If there is no such view or it
                // has no presenter, the double-click does nothing.
                ModuleProgramWorkspaceView workspaceView = TreeHelper.FindVisualAncestor<ModuleProgramWorkspaceView>(this);
                if (workspaceView != null && workspaceView.Presenter != null)
                    workspaceView.Presenter.ShowAddress(_viewModel.Descriptor);
            }
        }
    }
}
