/*
 * Code-behind for the motion task tables grid that opens an assistant editor in a modal popup and
 * settles its unsaved edits when that popup closes. The button handler reads the presenter from
 * the grid's data context and takes the selected view model. It gives the assistant view model to
 * a new MotionTaskTablesAssistant, hooks OnAssistantClosing, then shows the window. On closing, a
 * dirty assistant makes the user choose between saving and discarding before the window goes away.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Markup;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
	/// <summary>
	/// Interaction logic for MotionTaskTablesConfigurationView.xaml
	/// </summary>
	public partial class MotionTaskTablesConfigurationView
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="MotionTaskTablesConfigurationView"/> class.
		/// </summary>
		public MotionTaskTablesConfigurationView()
		{
			// InitializeComponent must run first, because dataGrid is created by the XAML it loads
			// and the next calls use it.
			InitializeComponent();

			InitializeDataGrid(dataGrid);
			var wHelper = new Helpers.GridColumnResizeHelper();
			// The resize helper receives the grid and a list holding a single value.
			wHelper.AjustColumnsSize(dataGrid, new 
			                         System.Collections.Generic.List<int> { 4 });
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Called when the assistant button is clicked.
		/// </summary>
		private void OnAssistantButtonClick(object sender, RoutedEventArgs args)
		{
			// If the grid's data context is not a ProgramWorkspacePresenter, or the selection is
			// not a MotionTaskTablesViewModel, the click does nothing.
			var p = dataGrid.DataContext as ProgramWorkspacePresenter;
			if (p != null)
			{
				var vm = p.SelectedDataObjectVm as MotionTaskTablesViewModel;
				if (vm != null)
				{
					// The popup is a fixed 1024 by 768, borderless, non-resizable window centred
					// on the main window, and its title is formatted with the selected object's
					// address.
					var popup = new PopupWindows
					            	{
					            		Owner = System.Windows.Application.Current.MainWindow,
					            		WindowStyle = WindowStyle.None,
					            		Height = 768,
					            		Width = 1024,
					            		ResizeMode = ResizeMode.NoResize,
					            		WindowStartupLocation = WindowStartupLocation.CenterOwner,
					            		Title =
					            			string.Format(DisplayModules.Resources.LocalizationResources.lblMotionTablesAssistant,
					            			              vm.BaseObject.Address)
					            	};
					var hHelper = new Helpers.HelpSubscriptionHelper(popup);
					// F1 is wired to help for this popup before any content is attached.
					hHelper.SubscribeF1ToHelp();
					popup.PopupContent = new MotionTaskTablesAssistant(popup)
	                                     	{
	                                     		DataContext = vm.MotionTaskTablesAssistantViewModel
	                                     	};
					// The Closing handler is attached before ShowDialog, because ShowDialog blocks
					// until the window closes and a later subscription would come too late.
					popup.Closing += OnAssistantClosing;
					popup.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Called when the assistant view is closing.
		/// </summary>
		private void OnAssistantClosing(object sender, CancelEventArgs args)
		{
			var po = sender as PopupWindows;
			if (po != null)
			{
				var ass = po.PopupContent as MotionTaskTablesAssistant;
				if (ass != null)
				{
					var vm = ass.DataContext as MotionTaskTablesAssistantViewModel;
					if (vm != null && vm.DeepDirty)
					{
						var p = dataGrid.DataContext as ProgramWorkspacePresenter;
						if (p != null)
						{
							// The question offers only Yes and No, and the window still closes
							// afterwards because args.Cancel is never set.
							var response = p.AttachedView.Ask("dlgMotionTableUnsavedModifications",
							                                  "dlgQuestionTitle", 
                                                              Common.CommonCore.UserNotification.InformationLevel.WarningWithoutApplyAll,
							                                  Common.CommonCore.UserNotification.QuestionResponses.FlagYes | Common.CommonCore.UserNotification.QuestionResponses.FlagNo);
							if (response == Common.CommonCore.UserNotification.QuestionResponses.Yes)
							{
								vm.SaveCurrentViewModel();								
							}
							else
							{
								// Any answer other than Yes discards the assistant's pending
								// edits.
								vm.CleanCurrentViewModel();
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
