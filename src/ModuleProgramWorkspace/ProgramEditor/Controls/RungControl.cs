/*
 * Drives the view of one rung that can be edited either as a ladder diagram or as an instruction
 * list. On load it walks the visual tree to find the workspace presenter, the POU controller and
 * the ladder panel, then hooks their events and those of the IL grid; on unload it unhooks them
 * all and clears those references. The rung controller is taken from the DataContext and given
 * this view back through AttachedView, so it can call the dialog, drawing and animation methods
 * here. One height per IL line is kept in step with the instruction collection, and the visible IL
 * lines are passed to the rung controller for monitoring. Most public methods show a modal dialog
 * and then give keyboard focus back to the rung.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Microsoft.Practices.ServiceLocation;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Dialog;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
	using SystemSettings = JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
	public partial class RungControl : IRungView
	{
		/// <summary>
		/// Instruction lines of the IL grid. This control subscribes to its CollectionChanged, and
		/// re-subscribes whenever the grid's ItemsSource changes.
		/// </summary>
		private ObservableCollection<InstructionLineViewModel> _instructionsCollection;
		private ProgramWorkspacePresenter _programWorkspace;
		private IlLadderController _pouController;
		private ProgramEditor _programEditor;
		private RungController _rungController;
		private LadderPanel _ladderPanel;
		private PouView _pouView;
		/// <summary>
		/// Mouse position over the ladder panel, captured when the POU context menu opens, so
		/// drawing commands act where the right-click happened.
		/// </summary>
		private Point _contextMenuPosition;
		private bool _isContextMenuOpen;
		private bool _isLoaded;
		private ILadderIlViewportMonitor _instructionViewportMonitor;
		private DialogWindow _validationProgressWindow;
		/// <summary>
		/// IL lines seen at the last visual change of the grid. When this list is not empty and
		/// nothing is visible any more, monitoring is stopped once.
		/// </summary>
		private readonly List<InstructionLineViewModel> _visibleInstructions = new List<InstructionLineViewModel>();
		/// <summary>
		/// Row under the mouse when the IL context menu opened, or -1 while no IL context menu is
		/// open.
		/// </summary>
		private int _contextMenuLignPositionInVirtualizeGrid = -1;

		/// <summary>
		/// Set only by UpdateIsSelected: true when this rung is the POU's selected rung.
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(RungControl), new PropertyMetadata(false));
		/// <summary>
		/// True when this rung is part of the POU's multi-selection, whether or not it is the
		/// primary selected rung.
		/// </summary>
		public static readonly DependencyProperty IsSubselectedProperty = DependencyProperty.Register("IsSubselected", typeof(bool), typeof(RungControl), new PropertyMetadata(false));
		/// <summary>
		/// Holds one height per instruction line, in the same order as the instruction collection,
		/// and is updated as lines are added or removed.
		/// </summary>
		public static readonly DependencyProperty InstructionLinesItemSizesProperty = DependencyProperty.Register("InstructionLinesItemSizes", typeof(ObservableCollection<double>), typeof(RungControl), new PropertyMetadata(null));
		/// <summary>
		/// Raised on CopyNotification by StartIlAnimation. It bubbles, so handlers on this control
		/// or its ancestors receive it.
		/// </summary>
		public static readonly RoutedEvent StartCopyEvent = EventManager.RegisterRoutedEvent("StartCopy", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RungControl));
		/// <summary>
		/// Uses the Direct strategy, so only handlers attached to CutNotification itself (the
		/// element that raises it) receive it.
		/// </summary>
		public static readonly RoutedEvent StartCutEvent = EventManager.RegisterRoutedEvent("StartCut", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(RungControl));
		public static readonly RoutedEvent StartPasteEvent = EventManager.RegisterRoutedEvent("StartPaste", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RungControl));

		public bool IsSelected
		{
			get
			{
				return (bool)GetValue(IsSelectedProperty);
			}
			set
			{
				SetValue(IsSelectedProperty, value);
			}
		}

		public bool IsSubselected
		{
			get
			{
				return (bool)GetValue(IsSubselectedProperty);
			}
			set
			{
				SetValue(IsSubselectedProperty, value);
			}
		}

		public ObservableCollection<double> InstructionLinesItemSizes
		{
			get
			{
				return (ObservableCollection<double>)GetValue(InstructionLinesItemSizesProperty);
			}

			private set
			{
				SetValue(InstructionLinesItemSizesProperty, value);
			}
		}
		public event RoutedEventHandler StartCopy
		{
			add
			{
				AddHandler(StartCopyEvent, value);
			}

			remove
			{
				RemoveHandler(StartCopyEvent, value);
			}
		}

		public event RoutedEventHandler StartCut
		{
			add
			{
				AddHandler(StartCutEvent, value);
			}

			remove
			{
				RemoveHandler(StartCutEvent, value);
			}
		}

		public event RoutedEventHandler StartPaste
		{
			add
			{
				AddHandler(StartPasteEvent, value);
			}

			remove
			{
				RemoveHandler(StartPasteEvent, value);
			}
		}

		/// <summary>
		/// Row count of the ladder panel. Before a panel is found it returns the fixed value 255.
		/// </summary>
		public int LadderRowsCount
		{
			get
			{
				if (_ladderPanel != null)
				{
					return _ladderPanel.RowsCount;
				}

				return 255;
			}
		}

		public bool IsContextMenuOpen
		{
			get
			{
				return _isContextMenuOpen;
			}
		}

		public bool MessageDialogBoxOpened { get; set; }

		/// <summary>
		/// Created on first access and then reused for the lifetime of the control.
		/// </summary>
		public ILadderIlViewportMonitor InstructionViewportMonitor
		{
			get
			{
				return _instructionViewportMonitor ?? (_instructionViewportMonitor = new Virtualization.LadderIlViewportMonitor(this));
			}
		}

		/// <summary>
		/// Focusable must be true so that the many Focus() calls after dialogs can return keyboard
		/// focus to the rung.
		/// </summary>
		public RungControl()
		{
			InitializeComponent();
			Focusable = true;
			// Starts with an empty collection so that the add and remove handlers never find it
			// null.
			InstructionLinesItemSizes = new ObservableCollection<double>();
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
			DataContextChanged += OnRungControlDataContextChanged;
			_header.PreviewMouseDown += OnHeaderPreviewMouseDown;
			PreviewMouseDown += OnPreviewMouseDown;
			// Clicking the status icon switches the workspace to the ladder view, tells listening
			// modules about the new view, and shows this rung's messages. It does nothing while
			// either controller is missing.
			statusIcon.MouseLeftButtonDown += (s, e) =>
			{
				// On se met sur un rung
				if (_rungController != null && _pouController != null)
				{
					this.ProgramWorkspacePresenter.DisplayedView = WorkspaceViewType.Ladder;

					var ptea = new ProgramTreeSelectionChangeEventArgs();
					ptea.ProgramTreeItemType = ProgramTreeItemType.Ladder;

					PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(ptea); // On informe les modules qui écoutent le changement de vue de la fenêtre de programmation (VariablesModule...)

					this.ProgramWorkspacePresenter.ShowMessages(_rungController);
				}
			};
		}

		/// <summary>
		/// A right-click on a rung that is not the selected one moves the selection here first, so
		/// the context menu acts on the rung that was clicked. Nothing changes when no rung is
		/// selected yet.
		/// </summary>
		private void OnPreviewMouseDown(object sender, RoutedEventArgs e)
		{
			if (Mouse.RightButton == MouseButtonState.Pressed
				&& _pouController != null
				&& _rungController != null
				&& _pouController.SelectedRung != null
				&& _pouController.SelectedRung != _rungController)
			{
				_pouController.SelectedRung = _rungController;
			}
		}

		/// <summary>
		/// Clicking the header gives focus to the rung itself, unless a combo box is open or a
		/// label or name is being edited.
		/// </summary>
		private void OnHeaderPreviewMouseDown(object sender, RoutedEventArgs e)
		{
			if (languageCombo.IsDropDownOpen || labeltypeCbx.IsDropDownOpen || labelTbx.EditionMode || nameTbx.EditionMode)
			{
				// il y aune édition en cours laisser les controles Editors de gerer ce comportement
				return;
			}

			Focus();
		}

		/// <summary>
		/// Everything attached in OnLoaded is detached here, and the shared references are cleared.
		/// Clearing AttachedView stops the rung controller from calling back into a view that is no
		/// longer in the tree. The next load finds all of these again.
		/// </summary>
		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			_isLoaded = false;
			if (IlContainer != null)
			{
				IlContainer.ContextMenuOpening -= OnVirtualizeInstructionGridContextMenuOpening;
				IlContainer.ContextMenuClosing -= OnVirtualizeInstructionGridContextMenuClosing;
				IlContainer.ItemsSourceChanged -= OnIlContainerItemsSourceChanged;
				IlContainer.VisualChanged -= OnIlContainerVisualChanged;
			}

			if (_pouView != null)
			{
				_pouView.ContextMenuOpening -= OnPouContextMenuOpening;
				_pouView.ContextMenuClosing -= OnPouContextMenuClosing;
			}

			if (_rungController != null)
			{
				_rungController.AttachedView = null;
				_rungController.PropertyChanged -= OnRungControllerPropertyChanged;
			}

			if (_instructionsCollection != null)
			{
				_instructionsCollection.CollectionChanged -= OnInstructionsCollectionChanged;
			}

			if (_pouController != null)
			{
				_pouController.PropertyChanged -= OnIlLadderControllerPropertyChanged;
				_pouController.SelectedRungs.CollectionChanged -= OnSelectedRungsCollectionChanged;
			}

			// Taken again by the next load, with the sizes.
			_instructionsCollection = null;
			_pouView = null;
			_rungController = null;
			_pouController = null;
			ProgramWorkspacePresenter = null;
			_ladderPanel = null;
			_programEditor = null;
		}

		/// <summary>
		/// Moves the CollectionChanged subscription from the old instruction collection to the new
		/// one. When the grid has no DataContext the old subscription is still removed, but nothing
		/// new is attached.
		/// </summary>
		private void OnIlContainerItemsSourceChanged(object sender, EventArgs e)
		{
			if (_instructionsCollection != null)
			{
				_instructionsCollection.CollectionChanged -= OnInstructionsCollectionChanged;
			}

			if (IlContainer.DataContext == null)
			{
				return;
			}

			_instructionsCollection = IlContainer.ItemsSource as ObservableCollection<InstructionLineViewModel>;
			if (_instructionsCollection != null)
			{
				_instructionsCollection.CollectionChanged += OnInstructionsCollectionChanged;
				// Sizes are rebuilt from scratch, because the new collection may have a different
				// number of lines.
				SynchronizeItemSizes();
			}
		}

		/// <summary>
		/// Sends the range of visible IL lines to the rung controller for monitoring. Example: if
		/// the visible lines have serial numbers 5, 3 and 4, monitoring starts at 3 and covers 3
		/// lines.
		/// </summary>
		private void OnIlContainerVisualChanged(object sender, EventArgs e)
		{
			if (_pouController == null)
			{
				return;
			}

			var items = IlContainer.GetVisibleItemParts();

			if (items.Any())
			{
				var firstInstructionSerialNumber = -1;
				var itemSourceList = new List<InstructionLineViewModel>();
				foreach (var item in items)
				{
					var vm = item.DataItem as InstructionLineViewModel;
					if (vm != null)
					{
						itemSourceList.Add(vm);
						// The first valid line seeds the minimum, because -1 would otherwise
						// always be the smallest value.
						firstInstructionSerialNumber = firstInstructionSerialNumber == -1 ? vm.SerialNumber : Math.Min(firstInstructionSerialNumber, vm.SerialNumber);
					}
				}

				_rungController.UpdateMonitoredDescriptors(firstInstructionSerialNumber, itemSourceList.Count);
				_visibleInstructions.Clear();
				_visibleInstructions.AddRange(itemSourceList);
			}
			else if (_visibleInstructions.Any())
			{
				_rungController.StopMonitoring();
				_visibleInstructions.Clear();
			}
		}

		/// <summary>
		/// Keeps InstructionLinesItemSizes the same length as the instruction collection. Replace
		/// and Move keep the number of lines, so the sizes are left as they are.
		/// </summary>
		private void OnInstructionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					OnInstructionsCollectionDataAdded(e.NewStartingIndex, e.NewItems.Count);
					break;

				case NotifyCollectionChangedAction.Remove:
					OnInstructionsCollectionDataRemoved(e.OldStartingIndex, e.OldItems);
					break;

				case NotifyCollectionChangedAction.Reset:
					OnInstructionsCollectionResetted();
					break;

				case NotifyCollectionChangedAction.Replace:
				case NotifyCollectionChangedAction.Move:
					break;

				default:
					ResetItemSizes();
					break;
			}
		}

		private void OnInstructionsCollectionResetted()
		{
			ResetItemSizes();
		}

		/// <summary>
		/// Each RemoveAt moves the later entries down, so the same index is removed once per
		/// removed item. Example: removing 3 lines at index 2 removes index 2 three times.
		/// </summary>
		private void OnInstructionsCollectionDataRemoved(int startingIndex, IList removedItems)
		{
			for (var i = 0; i < removedItems.Count; i++)
			{
				InstructionLinesItemSizes.RemoveAt(startingIndex);
			}
		}

		/// <summary>
		/// New lines get the default line height at matching positions. Example: adding 2 lines at
		/// index 3 inserts heights at indexes 3 and 4.
		/// </summary>
		private void OnInstructionsCollectionDataAdded(int startingIndex, int count)
		{
			for (var i = 0; i < count; i++)
			{
				InstructionLinesItemSizes.Insert(startingIndex + i, SystemSettings.ILEditorSettings.InstructionLineHeight);
			}
		}

		private void OnRungControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			UpdateFromDataContext();
			UpdateIsSelected();
		}

		private void OnIlLadderControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A change of the selected rung updates the selection flags. A change of the column
			// count resizes the editor to that count times the cell width, plus 10.
			if (e.PropertyName == "SelectedRung")
			{
				UpdateIsSelected();
			}
			else if (e.PropertyName == "ColumnCount")
			{
				editorBorder.Width = (_pouController.ColumnCount * SystemSettings.Ladder.LadderSettings.CellWidth) + 10;
			}
		}

		private void OnSelectedRungsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateIsSelected();
		}

		/// <summary>
		/// Can run more than once for the same instance. FindMainPresenter runs first, because
		/// UpdateIsSelected and the width calculation depend on _pouController.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs ev)
		{
			if (_pouController == null)
			{
				FindMainPresenter();
			}

			UpdateFromDataContext();
			if (_pouController == null || _pouController.Pou == null)
			{
				// With no POU loaded, the default column count from the settings sets the width.
				// Example: 11 columns of width 100 give 11*100+10 = 1110.
				editorBorder.Width = (SystemSettings.Ladder.LadderSettings.ColumnCount * SystemSettings.Ladder.LadderSettings.CellWidth) + 10;
			}
			else
			{
				editorBorder.Width = (_pouController.ColumnCount * SystemSettings.Ladder.LadderSettings.CellWidth) + 10;
			}

			if (_ladderPanel == null)
			{
				_ladderPanel = TreeHelper.FindVisualChild<LadderPanel>(this);
			}

			if (_pouView == null)
			{
				_pouView = TreeHelper.FindVisualAncestor<PouView>(this);
			}

			if (_pouView != null)
			{
				// Handlers are removed before they are added, so a repeated Loaded does not
				// subscribe them twice.
				_pouView.ContextMenuOpening -= OnPouContextMenuOpening;
				_pouView.ContextMenuClosing -= OnPouContextMenuClosing;

				_pouView.ContextMenuOpening += OnPouContextMenuOpening;
				_pouView.ContextMenuClosing += OnPouContextMenuClosing;
			}

			if (IlContainer != null)
			{
				IlContainer.ContextMenuOpening -= OnVirtualizeInstructionGridContextMenuOpening;
				IlContainer.ContextMenuClosing -= OnVirtualizeInstructionGridContextMenuClosing;
				IlContainer.ItemsSourceChanged -= OnIlContainerItemsSourceChanged;
				IlContainer.VisualChanged -= OnIlContainerVisualChanged;

				IlContainer.ContextMenuOpening += OnVirtualizeInstructionGridContextMenuOpening;
				IlContainer.ContextMenuClosing += OnVirtualizeInstructionGridContextMenuClosing;
				IlContainer.ItemsSourceChanged += OnIlContainerItemsSourceChanged;
				IlContainer.VisualChanged += OnIlContainerVisualChanged;
			}

			UpdateIsSelected();

			// Covers the case where the grid already had its ItemsSource before the
			// ItemsSourceChanged handler was attached.
			if (_instructionsCollection == null)
			{
				_instructionsCollection = IlContainer.ItemsSource as ObservableCollection<InstructionLineViewModel>;
				if (_instructionsCollection != null)
				{
					_instructionsCollection.CollectionChanged += OnInstructionsCollectionChanged;
					SynchronizeItemSizes();
				}
			}

			if (!_isLoaded)
			{
				_isLoaded = true;
			}
		}

		/// <summary>
		/// An IL rung's ladder editor is collapsed and has no panel until the rung is converted to
		/// ladder: the panel made then is taken here, so that the drawing reaches it without a reload.
		/// </summary>
		private void OnLadderPanelLoaded(object sender, RoutedEventArgs e)
		{
			_ladderPanel = (LadderPanel)sender;
		}

		private void OnVirtualizeInstructionGridContextMenuClosing(object sender, ContextMenuEventArgs e)
		{
			_contextMenuLignPositionInVirtualizeGrid = -1;
		}

		private void OnVirtualizeInstructionGridContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			// Row index is the floor of mouse Y divided by the fixed line height. Example: Y = 47
			// with a height of 20 gives row 2.
			_contextMenuLignPositionInVirtualizeGrid = (int)Math.Floor(Mouse.GetPosition(IlContainer).Y / SystemSettings.ILEditorSettings.InstructionLineHeight);
		}

		private void OnPouContextMenuClosing(object sender, ContextMenuEventArgs e)
		{
			_isContextMenuOpen = false;
		}

		private void OnPouContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			_isContextMenuOpen = true;
			_contextMenuPosition = Mouse.GetPosition(_ladderPanel);
		}

		/// <summary>
		/// Focuses the combo box before it opens, so that the header handler's own focus logic sees
		/// it as an active editor.
		/// </summary>
		private void OnComboPreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			var box = sender as ComboBox;
			if (box != null)
			{
				box.Focus();
			}
		}

		/// <summary>
		/// A language chosen in the rung's box by the user (or given by SelectLanguage with CanConvert)
		/// converts the rung; when the rung can't be converted (reported) or edited, the box shows the
		/// rung's language again.
		/// </summary>
		private void OnLanguageComboSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_rungController == null || !(languageCombo.SelectedItem is Entities.Program.NewProgramModel.Pou.LanguageType))
			{
				return;
			}

			var language = (Entities.Program.NewProgramModel.Pou.LanguageType)languageCombo.SelectedItem;
			if (language != _rungController.Entity.Language && (_rungController.CanConvert || languageCombo.IsKeyboardFocusWithin)
				&& ((_pouController != null && !_pouController.CanEdit) || !_rungController.Convert(language)))
			{
				SelectLanguage(_rungController.Entity.Language.ToString(), false);
			}
		}

		/// <summary>
		/// Opens an empty IL line for typing (the first one of an empty rung), when the rung allows it
		/// at the time of the click (its command tells no change of that).
		/// </summary>
		private void OnInsertIlLineClick(object sender, RoutedEventArgs e)
		{
			if (_rungController != null && _rungController.InsertNewLineCommand.CanExecute(null))
			{
				_rungController.InsertNewLineCommand.Execute(null);
			}
		}

		/// <summary>
		/// The box follows the rung's language (a conversion, an undo).
		/// </summary>
		private void OnRungControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsLadderSelected" && _rungController != null)
			{
				SelectLanguage(_rungController.Entity.Language.ToString(), false);
			}
		}

		public bool AskCreateAssociation(string address, string symbol)
		{
			var msg = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgAssociateSymbol, address, symbol);
			return Ask(msg);
		}

		/// <summary>
		/// Returns the chosen descriptor only when the user pressed OK and the dialog content
		/// reports it as valid. Cancel, closing the dialog, or an invalid choice gives an empty
		/// string.
		/// </summary>
		public string ChooseDescriptor(string symbol, IEnumerable<string> availableDescriptors)
		{
			var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgChooseDescriptorToAssociateWithSymbol, symbol);
			var dialogContent = new ChooseDescriptorDialogContent(message, availableDescriptors);
			var info = new DialogInformation
			{
				CustomContent = dialogContent,
				Icon = DialogIcon.Question,
				Title = LocalizationResources.dlgRemarkTitle
			};
			info.AddButtonItem(new DialogButtonItem { Caption = LocalizationResources.lblOk, Description = LocalizationResources.lblOk, Result = DialogButtonResult.OK });
			info.AddButtonItem(new DialogButtonItem { Caption = LocalizationResources.lblCancel, Description = LocalizationResources.lblCancel, Result = DialogButtonResult.Cancel });

			var result = MessageDialogBox.ShowDialog(info);
			Focus();

			string newDescriptor;

			if (result == DialogButtonResult.OK && dialogContent.IsDescriptorValid)
			{
				newDescriptor = dialogContent.SelectedDescriptor;
			}
			else
			{
				newDescriptor = string.Empty;
			}

			return newDescriptor;
		}

		public void NotifyIncorrectDescriptor(string descriptor)
		{
			var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgIncorrectDescriptor, descriptor);
			Notify(message);
		}

		public void NotifyIncorrectSymbol(string symbol)
		{
			var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgIncorrectSymbol, symbol);
			Notify(message);
		}

		public void NotifyInvalidSymbol(string symbol)
		{
			var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgInvalidSymbol, symbol);
			Notify(message);
		}

		public void NotifyTooLongSymbol(string symbol)
		{
			var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgTooLongSymbol, symbol);
			Notify(message);
		}

		/// <summary>
		/// Labels that start with "%" use the label message. Any other label uses the step message,
		/// which includes the CPU's GrafcetBitsMax. When alreadyUsed is true, the matching "already
		/// used" message replaces both. Example: a label "S3" that is not yet used gets the step
		/// message.
		/// </summary>
		public void NotifyInvalidLabel(string label, bool alreadyUsed = false)
		{
			var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgInvalidLabel, label);
			if (!label.StartsWith("%", StringComparison.Ordinal))
			{
				message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgInvalidStep, label, ((JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities.DeviceObject)ProgramWorkspacePresenter.CurrentProject.HardwareConfiguration.Plc.Cpu).TechnicalConfiguration.GrafcetBitsMax);
			}

			if (alreadyUsed)
			{
				if (label.StartsWith("%", StringComparison.Ordinal))
				{
					message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgLabelAlreadyUsed, label);
				}
				else
				{
					message = string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.dlgStepAlreadyUsed, label);
				}
			}

			Notify(message);
		}

		/// <summary>
		/// Deferred until the application is idle. CanConvert is set to true only around the
		/// language change and only when canConvert is true, so the combo's change handling can
		/// allow conversion for this one call.
		/// </summary>
		public void SelectLanguage(string language, bool canConvert)
		{
			Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (canConvert)
				{
					_rungController.CanConvert = true;
				}

				languageCombo.SelectedItem = RungController.Languages[RungController.Languages.IndexOf(language)];

				if (canConvert)
				{
					_rungController.CanConvert = false;
				}
			}), DispatcherPriority.ApplicationIdle);
		}

		public void CancelDragging()
		{
			if (_ladderPanel != null)
			{
				_ladderPanel.CancelDragging();
			}
		}

		/// <summary>
		/// A null or empty list gives the default error text. The undo hint, when asked for, is
		/// always the last line.
		/// </summary>
		public void DisplayOnlineModificationErrors(List<string> messages, bool needUndo = false)
		{
			var builder = new StringBuilder();
			if (messages == null || messages.Count == 0)
			{
				builder.AppendLine(LocalizationResources.OnlineModifErrorDefaultMessage);
			}
			else
			{
				foreach (var message in messages)
				{
					builder.AppendLine(message);
				}
			}

			if (needUndo)
			{
				builder.AppendLine(LocalizationResources.UndoOnlineModif);
			}

			Display(builder.ToString(), LocalizationResources.OnlineModifErrorTitle, InformationLevel.Error);
		}

		public void DisplayInvalidOnlineModification()
		{
			Display(string.Format(System.Globalization.CultureInfo.CurrentCulture, LocalizationResources.LadderInvalidOnlineChange_CannotChangeRungSelection, _rungController.Entity.Name), LocalizationResources.InvalidOnlineModifTitle, InformationLevel.Warning);
		}

		public bool CancelDrawing()
		{
			return _ladderPanel != null && _ladderPanel.CancelDrawing();
		}

		public void StartDrawing()
		{
			if (_ladderPanel != null)
			{
				_ladderPanel.BeginDrawLine(null, true);
			}
		}

		public void DrawInDirection(DrawingDirection direction)
		{
			if (_ladderPanel != null)
			{
				_ladderPanel.DrawInDirection(direction, ProgramEditorContext.SelectedTool == ProgramElementTypes.DrawAnywhere);
			}
		}

		public bool IsDrawing
		{
			get
			{
				return _ladderPanel != null && _ladderPanel.IsDrawing;
			}
		}

		public ProgramWorkspacePresenter ProgramWorkspacePresenter
		{
			get
			{
				return _programWorkspace;
			}

			set
			{
				_programWorkspace = value;
			}
		}


		public void StopDrawing()
		{
			if (_ladderPanel != null)
			{
				_ladderPanel.EndDrawing(true, null);
			}
		}

		/// <summary>
		/// When the POU context menu is open, the position captured at opening is used, because the
		/// mouse may by now be over the menu. Returns null when there is no ladder panel.
		/// </summary>
		public LadderCell GetCurrentCell()
		{
			// ou sur la position de la souris afin de ne pas avoir à mettre le focus dans le panel
			if (_ladderPanel != null)
			{
				// on dessine à la position de la souris si la derniere action est un clic droit,
				// sinon on utilise la position interne de la souris dans le panel.
				Point point;

				if (_pouView != null && _isContextMenuOpen)
				{
					point = _contextMenuPosition;
				}
				else
				{
					point = Mouse.GetPosition(_ladderPanel);
				}

				return _ladderPanel.GetCell(point);
			}

			return null;
		}

		/// <summary>
		/// Any answer other than Yes, including closing the dialog, gives NoAsDefault.
		/// </summary>
		public QuestionResponses AskDeleteRungOnline(string title, string message)
		{
			var result = MessageDialogBox.ShowDialog(title, message, DialogIcon.Warning, DialogButtons.YesNo);
			return result == DialogButtonResult.Yes ? QuestionResponses.Yes : QuestionResponses.NoAsDefault;
		}

		public bool ConfirmDisconnectLostChanges()
		{
			bool bResult = ProgramViewDialogHelper.ConfirmDisconnectLostChanges();
			Focus();
			return bResult;
		}

		public void NotifyConversionErrors(List<DebugMessageViewModelBase> errorMessages)
		{
			Notify(LocalizationResources.dlgConversionErrors);
		}

		public bool NotifyConversionWarning(string message)
		{
			return Ask(String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}", message, LocalizationResources.dlgConversionWarnings));
		}

		public void DisplayOnlineIlErrors(string messages)
		{
			Notify(String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1}", LocalizationResources.OnlineModifErrorDefaultMessage, messages));
		}

		public void DisplayMessage(string message)
		{
			Notify(message);
		}

		public void GiveFocus()
		{
			Focus();
		}

		/// <summary>
		/// Uses the instruction whose SerialNumber equals the row captured when the IL context menu
		/// opened. Without a context menu it uses the single selected line. With zero or several
		/// selected lines nothing is shown.
		/// </summary>
		public void ShowCrossRefFromIl()
		{
			InstructionLineViewModel instructionLine = null;
			if (_contextMenuLignPositionInVirtualizeGrid != -1)
			{

				instructionLine = _instructionsCollection.FirstOrDefault(instr => instr.SerialNumber == _contextMenuLignPositionInVirtualizeGrid);
			}
			else if (_instructionsCollection.Count(inst => inst.IsSelected) == 1)
			{
				instructionLine = _instructionsCollection.FirstOrDefault(instr => instr.IsSelected);
			}

			if (instructionLine != null &&
				ProgramWorkspacePresenter != null &&
				ProgramWorkspacePresenter.ShowCrossRefFromGridsCommand.CanExecute(instructionLine.SourceWithoutSeparators))
			{
				ProgramWorkspacePresenter.ShowCrossRefFromGridsCommand.Execute(instructionLine.SourceWithoutSeparators);
			}
		}

		/// <summary>
		/// Returns -1 when the source is not a TextBox.
		/// </summary>
		public int GetInstructionLineCarretPosition(object source)
		{
			var textBox = source as TextBox;

			if (textBox != null)
			{
				return textBox.CaretIndex;
			}
			else
			{
				return -1;
			}
		}

		/// <summary>
		/// Matches the exact runtime type name, so a subclass of a listed type returns null. The
		/// source must not be null, because GetType is called on it.
		/// </summary>
		public InstructionLineViewModel GetInstructionLineViewModel(object source)
		{
			InstructionLineViewModel instructionLine = null;
			switch (source.GetType().Name.ToString())
			{
				case "EditableILLine":
					instructionLine = ((EditableILLine)source).DataContext as InstructionLineViewModel;
					break;

				case "EditableTextBlock":
					instructionLine = ((EditableTextBlock)source).DataContext as InstructionLineViewModel;
					break;

				case "TextBox":
					instructionLine = ((TextBox)source).DataContext as InstructionLineViewModel;
					break;

				case "TextBlock":
					instructionLine = ((TextBlock)source).DataContext as InstructionLineViewModel;
					break;

				case "ILLineControl":
					instructionLine = ((ILLineControl)source).DataContext as InstructionLineViewModel;
					break;

				case "Border":
					instructionLine = ((Border)source).DataContext as InstructionLineViewModel;
					break;

				case "Run":
					instructionLine = ((System.Windows.Documents.Run)source).DataContext as InstructionLineViewModel;
					break;

				default:
					return instructionLine;
			}

			return instructionLine;
		}

		/// <summary>
		/// Raises the copy, cut or paste event on its notification border so the matching cue can
		/// play. Focus goes back to the rung for any action, listed or not.
		/// </summary>
		public void StartIlAnimation(IlAction action)
		{
			if (action == IlAction.Copy)
			{
				CopyNotification.RaiseEvent(new RoutedEventArgs(RungControl.StartCopyEvent));
			}
			else if (action == IlAction.Cut)
			{
				CutNotification.RaiseEvent(new RoutedEventArgs(RungControl.StartCutEvent));
			}
			else if (action == IlAction.Paste)
			{
				PasteNotification.RaiseEvent(new RoutedEventArgs(RungControl.StartPasteEvent));
			}

			GiveFocus();
		}

		#region ICommonView Implementation

		/// <summary>
		/// Maps the information level to a dialog icon. Critical shares the error icon, and any
		/// level not listed keeps the information icon.
		/// </summary>
		public void Display(string message, string title, InformationLevel level)
		{
			DialogIcon icon = DialogIcon.Information;
			switch (level)
			{
				case InformationLevel.Warning:
					icon = DialogIcon.Warning;
					break;

				case InformationLevel.Error:
				case InformationLevel.Critical:
					icon = DialogIcon.Error;
					break;

				case InformationLevel.Information:
					icon = DialogIcon.Information;
					break;
			}

			MessageDialogBox.ShowDialog(title, message, string.Empty, icon, DialogButtons.OK);
			Focus();
		}

		/// <summary>
		/// message and title are resource keys, not display text; they are looked up through the
		/// resource manager. Yes maps to Yes, No to NoAsDefault, and any other result to Cancel.
		/// </summary>
		public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
		{
			var exceptionMessage = LocalizationResources.ResourceManager.GetString(message);
			var exceptionTitle = LocalizationResources.ResourceManager.GetString(title);

			var result = MessageDialogBox.ShowDialog(exceptionTitle, exceptionMessage, string.Empty, DialogIcon.Question, possibleResponses == QuestionResponses.AllowCancel ? DialogButtons.YesNoCancel : DialogButtons.YesNo);
			Focus();
			return result == DialogButtonResult.Yes ? QuestionResponses.Yes : result == DialogButtonResult.No ? QuestionResponses.NoAsDefault : QuestionResponses.Cancel;
		}

		public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
		{
			Helpers.ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
		}

		public bool ShowReportMessagesWithConfirmation(IEnumerable<ReportMessage> messages, string title)
		{
			return Helpers.ReportMessageHelper.ShowReportMessagesWithConfirmation(messages, Application.Current.MainWindow, title, true);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// MessageDialogBoxOpened is true only while the dialog call runs, so other code can tell
		/// that an error box is showing.
		/// </summary>
		private void Notify(string message)
		{
			MessageDialogBoxOpened = true;
			MessageDialogBox.ShowDialog(LocalizationResources.dlgErrorTitle, message, DialogIcon.Error, DialogButtons.OK);
			Focus();
			MessageDialogBoxOpened = false;
		}

		/// <summary>
		/// Same flag handling as Notify, but asks a yes/no question. Only Yes returns true.
		/// </summary>
		private bool Ask(string message)
		{
			MessageDialogBoxOpened = true;
			DialogButtonResult result = MessageDialogBox.ShowDialog(LocalizationResources.dlgRemarkTitle, message, DialogIcon.Question, DialogButtons.YesNo);
			Focus();
			MessageDialogBoxOpened = false;
			return result == DialogButtonResult.Yes;
		}

		/// <summary>
		/// A DataContext that is not a RungController sets _rungController to null. A null
		/// DataContext leaves the previous controller in place.
		/// </summary>
		private void UpdateFromDataContext()
		{
			if (DataContext != null)
			{
				if (_rungController != null)
				{
					_rungController.PropertyChanged -= OnRungControllerPropertyChanged;
				}

				_rungController = DataContext as RungController;

				if (_rungController != null)
				{
					_rungController.AttachedView = this;
					_rungController.PropertyChanged += OnRungControllerPropertyChanged;
					SelectLanguage(_rungController.Entity.Language.ToString(), false);
				}
			}
		}

		/// <summary>
		/// Both flags are false while no POU controller is known. Otherwise they follow the POU's
		/// primary selection and its multi-selection.
		/// </summary>
		private void UpdateIsSelected()
		{
			if (_pouController == null)
			{
				IsSelected = false;
				IsSubselected = false;
			}
			else
			{
				IsSelected = _pouController.SelectedRung == _rungController;

				IsSubselected = _pouController.SelectedRungs.Contains(_rungController);
			}
		}

		/// <summary>
		/// Finds the nearest ProgramEditor and PouView ancestors. Throws when an ancestor is found
		/// but its DataContext has the wrong type. When no ancestor is found, the field simply
		/// stays null. The PropertyChanged subscription made here is removed in OnUnloaded.
		/// </summary>
		private void FindMainPresenter()
		{
			var programEditor = TreeHelper.FindVisualAncestor<ProgramEditor>(this);

			if (programEditor != null)
			{
				_programEditor = programEditor;
				ProgramWorkspacePresenter = _programEditor.DataContext as ProgramWorkspacePresenter;

				if (ProgramWorkspacePresenter == null)
				{
					throw new InvalidCastException("Datacontext of ProgramEditor should be of type ProgramWorkspacePresenter.");
				}
			}

			var pouView = TreeHelper.FindVisualAncestor<PouView>(this);

			if (pouView != null)
			{
				_pouController = pouView.DataContext as IlLadderController;

				if (_pouController == null)
				{
					throw new InvalidCastException("Datacontext of PouView should be of type PouController.");
				}

				_pouController.PropertyChanged += OnIlLadderControllerPropertyChanged;
				_pouController.SelectedRungs.CollectionChanged += OnSelectedRungsCollectionChanged;
			}
		}

		/// <summary>
		/// Method used to call the symbol list view method to update the list
		/// </summary>
		public void UpdateSymbolsList()
		{
			// get the symbol list view
			if (TreeHelper.FindVisualChild(this, typeof(SymbolListView)) is SymbolListView symbolListView)
			{
				// launch the update method
				symbolListView.UpdateSymbolsList();
			}
		}

		[Obsolete]
		public void BringIntoView(double localOffset)
		{
			var scrollIntoView = true;

			IList<VisibleGridItem> visibleItems = new List<VisibleGridItem>();
			var visibleItem = visibleItems.FirstOrDefault(p => p.DataItem == _rungController);

			// If the controller is amongst the visible items and the (virtual) position is within the visible bounds, we don't need to scroll.
			if (visibleItem != null && visibleItem.StartOffset <= localOffset && visibleItem.EndOffset >= localOffset)
			{
				scrollIntoView = false;
			}
		}

		/// <summary>
		/// Returns the helper's answer after focus has gone back to the rung.
		/// </summary>
		public bool ConfirmIncreaseColumnCountForConversion(int minColumn)
		{
			bool mustResize = ProgramViewDialogHelper.ConfirmIncreaseColumnCountForConversion(minColumn);
			Focus();
			return mustResize;
		}

		public void DisplayOnlineModificationErrors(IList<string> messages, bool needUndo = false)
		{
			var builder = new StringBuilder();
			if (messages == null || messages.Count == 0)
			{
				builder.AppendLine(LocalizationResources.OnlineModifErrorDefaultMessage);
			}
			else
			{
				foreach (var message in messages)
				{
					builder.AppendLine(message);
				}
			}

			if (needUndo)
			{
				builder.AppendLine(LocalizationResources.UndoOnlineModif);
			}

			Display(builder.ToString(), LocalizationResources.OnlineModifErrorTitle, InformationLevel.Error);
		}

		/// <summary>
		/// Shows the message when forced, or when the project is not the default one, or when it
		/// has unsaved changes. The dialog is queued on the dispatcher so the current work finishes
		/// first. Nothing is shown when there is no WPF application.
		/// </summary>
		public void DisplayCompilationFailureMessage(bool forceDisplayMessage = false)
		{
			if (Application.Current != null)
			{
				if (forceDisplayMessage || !_pouController.CurrentProject.IsDefaultProject || _pouController.CurrentProject.IsDirty)
				{
					Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { this.ShowError(LocalizationResources.dlgCompilationErrorsMsg, LocalizationResources.lblCompilationErrors); }));
				}
			}
		}

		public void ShowError(string message, string title)
		{
			MessageDialogBox.ShowDialog(title, message, DialogIcon.Warning, DialogButtons.Close);
		}

		public bool ConfirmSendOnlineChanges()
		{
			bool bResult = ProgramViewDialogHelper.ConfirmSendOnlineChanges(_rungController);
			Focus();
			return bResult;
		}

		/// <summary>
		/// Passing true opens a modeless window with Show, so validation keeps running while it is
		/// on screen. Passing false closes that window and drops the reference.
		/// </summary>
		public void ReportProgramValidationProgress(bool inProgress)
		{
			if (inProgress)
			{
				IDialogInformation information = new DialogInformation()
				{
					Title = LocalizationResources.ProgramValidationTitle,
					Icon = DialogIcon.Information,
					Instruction = LocalizationResources.ProgramValidationInstruction
				};

				_validationProgressWindow = new DialogWindow(information);

				_validationProgressWindow.Show();
			}
			else if (_validationProgressWindow != null)
			{
				_validationProgressWindow.Close();
				_validationProgressWindow = null;
			}
		}

		#endregion

		/// <summary>
		/// Replaces the whole collection with one default height per instruction, so bindings
		/// receive a new instance. Example: 4 lines give four equal heights. A null instruction
		/// collection leaves the existing sizes untouched.
		/// </summary>
		private void SynchronizeItemSizes()
		{
			var collection = new ObservableCollection<double>();

			if (_instructionsCollection == null)
			{
				return;
			}

			for (var i = 0; i < _instructionsCollection.Count; i++)
			{
				collection.Add(SystemSettings.ILEditorSettings.InstructionLineHeight);
			}

			InstructionLinesItemSizes = collection;
		}

		/// <summary>
		/// Clears the sizes in place, so bindings keep the same instance. A new collection is
		/// created only when none exists.
		/// </summary>
		private void ResetItemSizes()
		{
			if (InstructionLinesItemSizes == null)
			{
				InstructionLinesItemSizes = new ObservableCollection<double>();
				return;
			}

			InstructionLinesItemSizes.Clear();
		}
	}
}
