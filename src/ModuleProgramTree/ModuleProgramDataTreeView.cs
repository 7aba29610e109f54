/*
 * Code-behind for a WPF user control with two tabs, Applications and Toolbox, each holding a
 * program tree list bound to a ProgramTreePresenter that the control creates for itself. The
 * presenter's TabItemType and the tab control's selected index are kept in step in both
 * directions, and selection changes in each list are written into the presenter's selected
 * application or toolbox item. Keyboard input is turned into renaming, deleting and up/down
 * selection moves. Keys not handled here, and all key-ups, are published to the program editor.
 * Mouse presses in the application tree clear ladder and IL item selections in the current POU
 * controller, which is taken from the service locator. A modal dialog picks a free or event POU,
 * and a double click in it records the choice in a field and closes the window.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Threading;

  using Microsoft.Practices.ServiceLocation;

  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel;
  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
  using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
  using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
  using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events;
  using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
  using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
  using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
  using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
  using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
  using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

  using IlLadderController = Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder.IlLadderController;

  /// <summary>
  /// Interaction logic for ModuleProgramDataTreeView.xaml
  /// </summary>
  public partial class ModuleProgramDataTreeView : UserControl, IProgramTreeView
  {
    /// <summary>
    /// The _double click routine.
    /// </summary>
    private Subroutine _doubleClickRoutine;

    /// <summary>
    /// The _assistant windows.
    /// </summary>
    private DialogWindow _assistantWindows;

    /// <summary>
    /// Initializes a new instance of the <see cref="ModuleProgramDataTreeView"/> class.
    /// </summary>
    public ModuleProgramDataTreeView()
    {
      // InitializeComponent must run first so that tabControl, applicationTreeView and
      // toolboxTreeView exist before any handler below is attached to them.
      this.InitializeComponent();

      // Binding variables
      this.Presenter = new ProgramTreePresenter { AttachedView = this };
      // The presenter is the binding source for the XAML and also keeps a back reference to this
      // view through AttachedView.
      this.DataContext = this.Presenter;
      this.Presenter.PropertyChanged +=
        (s, e) =>
        {
          // Only TabItemType changes move the tab control: Toolbox selects index 1 and
          // Applications index 0, and any other value throws. This mirrors
          // OnTabControlSelectionChanged, which maps the indices back the other way.
          if (e.PropertyName.Equals("TabItemType"))
          {
            if (this.Presenter.TabItemType == TabItemTypeEnum.Toolbox)
            {
              this.tabControl.SelectedIndex = 1;
            }
            else if (this.Presenter.TabItemType == TabItemTypeEnum.Applications)
            {
              this.tabControl.SelectedIndex = 0;
            }
            else
            {
              throw new NotImplementedException("Another tab item is not already implemented");
            }
          }
        };

      // keyboard management
      this.Focusable = true;

      // mouse down event handler
      this.applicationTreeView.PreviewMouseDown +=
        (sender, args) =>
        {
          // The handler is on the preview event, so it runs before the tree handles the press.
          // Ladder and IL item selections are cleared only when the workspace's selected POU
          // controller is an IlLadderController; otherwise the press changes nothing here.
          var selectedController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
          var ladderController = selectedController.SelectedPouController as IlLadderController;
          if (ladderController != null)
          {
            ladderController.UnselectAllLadderItems();
            ladderController.UnselectAllIlItems();
          }
        };

      // Selection Event handler
      this.applicationTreeView.SelectionChanged += this.ApplicationTreeViewSelectionChanged;
      // Each tree reports into its own presenter property, so the application and toolbox
      // selections are tracked separately.
      this.toolboxTreeView.SelectionChanged += this.ToolboxTreeViewSelectionChanged;

      // multi-selection event handler
      this.applicationTreeView.MultiSelectEvent += this.ApplicationTreeViewOnMultiSelectEvent;

      // single-selection event handler
      this.applicationTreeView.SingleSelectEvent += this.ApplicationTreeViewOnSingleSelectEvent;

      // Tab item selection changed
      this.tabControl.SelectionChanged += this.OnTabControlSelectionChanged;

      // catch key down event
      this.PreviewKeyDown +=
        (s, e) =>
        {
          // Keys typed into a TextBox, such as an item being renamed, are ignored here: they are
          // neither handled nor published.
          if (e.OriginalSource is TextBox)
          {
            return;
          }

          // Despite its name, this flag marks any key handled below; while it stays false the key
          // is published to the program editor at the end.
          var deleteCommandHandled = false;

          // On the Toolbox tab, F2 starts renaming the selected item. Delete removes it only when
          // it is a Watch item, is not being renamed, and the presenter's can-execute check allows
          // it.
          if (this.Presenter.TabItemType == TabItemTypeEnum.Toolbox && this.Presenter.SelectedToolboxItem != null)
          {
              if (e.Key == Key.F2)
              {
                  deleteCommandHandled = true;
                  this.Presenter.SelectedToolboxItem.RenamingMode = true;
              }
              else if (e.Key == Key.Delete && !this.Presenter.SelectedToolboxItem.RenamingMode && this.Presenter.SelectedToolboxItem.Type == ProgramTreeItemType.Watch && this.Presenter.RemoveSelectedWatchListCommandCanExecute())
              {
                  // The parent watch list is read before the remove command runs. If the list has
                  // no children left afterwards, the list itself becomes selected in both the view
                  // model and the presenter, so the toolbox keeps a selection.
                  var parentWatchList = this.Presenter.SelectedToolboxItem.Parent;
                  deleteCommandHandled = true;
                  this.Presenter.RemoveSelectedWatchListCommandExecute();
                  if (!parentWatchList.Children.Any())
                  {
                      parentWatchList.IsSelected = true;
                      this.Presenter.SelectedToolboxItem = parentWatchList;
                  }
              }
          }
          else if (this.Presenter.TabItemType == TabItemTypeEnum.Applications && this.Presenter.SelectedApplicationItem != null)
          {
              // On the Applications tab, F2 renames the item. Delete on a Program or SubRoutine
              // item deletes the selected rungs, and on an Event, Periodic or Transition item it
              // deletes the selected POUs, each only if its can-execute check passes. Any other
              // item type leaves the flag false, so the key is published.
              if (e.Key == Key.F2)
              {
                  deleteCommandHandled = true;
                  this.Presenter.SelectedApplicationItem.RenamingMode = true;
              }
              else if (e.Key == Key.Delete && !this.Presenter.SelectedApplicationItem.RenamingMode)
              {
                  if ((this.Presenter.SelectedApplicationItem.Type == ProgramTreeItemType.Program ||
                      this.Presenter.SelectedApplicationItem.Type == ProgramTreeItemType.SubRoutine) &&
                      this.Presenter.DeleteSelectedRungsCommandCanExecute())
                  {
                      deleteCommandHandled = true;
                      this.Presenter.DeleteSelectedRungsCommandExecute();
                  }
                  else if ((this.Presenter.SelectedApplicationItem.Type == ProgramTreeItemType.Event ||
                           this.Presenter.SelectedApplicationItem.Type == ProgramTreeItemType.Periodic ||
                           this.Presenter.SelectedApplicationItem.Type == ProgramTreeItemType.Transition) &&
                           this.Presenter.DeleteSelectedPousCommandCanExecute())
                  {
                      deleteCommandHandled = true;
                      this.Presenter.DeleteSelectedPousCommandExecute();
                  }
              }
          }

          // Up and Down are always marked handled, even when no neighbour exists, so arrow
          // key-downs are never published to the editor from here.
          if (e.Key == Key.Up || e.Key == Key.Down)
          {
              deleteCommandHandled = true;
              var fe = e.OriginalSource as FrameworkElement;
              if (fe != null)
              {
                  // The tree's Items list is flat, and the selected entry is either a POU or a
                  // rung; its neighbour is found at index minus or plus one.
                  var selectedPou = this.applicationTreeView.SelectedItem as PouTreeItemViewModel;
                  var selectedRung = this.applicationTreeView.SelectedItem as RungTreeItemViewModel;

                  if (selectedPou != null)
                  {
                      var index = (this.applicationTreeView.Items.IndexOf(selectedPou));
                      if (e.Key == Key.Up)
                      {
                          index -= 1;
                      }
                      else
                      {
                          index += 1;
                      }

                      // Example: a POU at index 3 moves to 2 on Up, while a POU at index 0 gives
                      // -1, which fails the range check and yields null, so nothing happens. A
                      // neighbour of the other kind also casts to null and stops the move.
                      var pouTreeItemViewModel = index >= 0 && index < this.applicationTreeView.Items.Count ? this.applicationTreeView.Items[index] as PouTreeItemViewModel : null;
                      if (pouTreeItemViewModel != null)
                      {
                          // Shift must be the only modifier held, since the check is an exact
                          // equality. If the neighbour is already subselected, the current item is
                          // passed instead of the neighbour; IsShiftSelect is false in both cases.
                          if (Keyboard.Modifiers == ModifierKeys.Shift)
                          {
                              this.ApplicationTreeViewOnMultiSelectEvent(
                                  null,
                                  pouTreeItemViewModel.IsSubselected
                                      ? new MultiselectEventArgs(selectedPou, false)
                                      : new MultiselectEventArgs(pouTreeItemViewModel, false));
                          }
                          else
                          {
                              // Without Shift, the neighbour becomes the single selection through
                              // the same handler that plain clicks use.
                              this.ApplicationTreeViewOnSingleSelectEvent(
                                  null,
                                  new SingleSelectEventArgs(pouTreeItemViewModel));
                          }
                      }
                  }
                  else if (selectedRung != null)
                  {
                      // Rungs follow the same index arithmetic and Shift rules as POUs above,
                      // using the rung view model type for the neighbour.
                      var index = (this.applicationTreeView.Items.IndexOf(selectedRung));
                      if (e.Key == Key.Up)
                      {
                          index -= 1;
                      }
                      else
                      {
                          index += 1;
                      }

                      var rungTreeItemViewModel = index >= 0 && index < this.applicationTreeView.Items.Count ? this.applicationTreeView.Items[index] as RungTreeItemViewModel : null;
                      if (rungTreeItemViewModel != null)
                      {
                          if (Keyboard.Modifiers == ModifierKeys.Shift)
                          {
                              this.ApplicationTreeViewOnMultiSelectEvent(
                                  null,
                                  rungTreeItemViewModel.IsSubselected
                                      ? new MultiselectEventArgs(selectedRung, false)
                                      : new MultiselectEventArgs(rungTreeItemViewModel, false));
                          }
                          else
                          {
                              this.ApplicationTreeViewOnSingleSelectEvent(
                                  null,
                                  new SingleSelectEventArgs(rungTreeItemViewModel));
                          }
                      }
                  }
              }
          }

          if (!deleteCommandHandled)
          {
            // The flag tells the editor whether the mouse pointer lies to the right of this
            // control, since the position is measured relative to it and compared with
            // ActualWidth.
            this.Presenter.PublishProgramEditorKeyEvent(new ProgramKeyEventArgs(e, Mouse.GetPosition(this).X > this.ActualWidth));   
          }
        };


      // Key-ups are published for every key whose source is not a TextBox, including keys whose
      // key-down was handled above.
      this.PreviewKeyUp +=
        (s, e) =>
        {
          if (e.OriginalSource is TextBox)
          {
            return;
          }

          this.Presenter.PublishProgramEditorKeyEvent(new ProgramKeyEventArgs(e, Mouse.GetPosition(this).X > this.ActualWidth));
        };
    }

    /// <summary>
    /// Gets or sets the Presenter.
    /// </summary>
    public ProgramTreePresenter Presenter { get; private set; }

    /// <summary>
    /// The on program tree context menu opening.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void OnProgramTreeContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
      // Clipboard types are refreshed just before the context menu shows. Because DataContext is
      // read rather than Presenter, nothing happens if DataContext holds another type.
      var presenter = this.DataContext as ProgramTreePresenter;
      if (presenter != null)
      {
        presenter.RefreshClipboardTypes();
      }
    }

    /// <summary>
    /// Shows the subroutine deletion error.
    /// </summary>
    /// <param name="linkedElement">
    /// The linked element.
    /// </param>
    public void ShowSubroutineDeletionError(string linkedElement)
    {
      // Shows a warning box with a single OK button, inserting the linked element's name into the
      // localized message using the current culture.
      MessageDialogBox.ShowDialog(
        LocalizationResources.dlgRemarkTitle,
        string.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgRemoveSubroutineErrorMsg, linkedElement),
        DialogIcon.Warning,
        DialogButtons.OK);
    }

    /// <summary>
    /// The bring tree item into view.
    /// </summary>
    /// <param name="selectedTreeNodeViewModel">
    /// The selected tree node view model.
    /// </param>
    public void BringTreeItemIntoView(object selectedTreeNodeViewModel)
    {
      // Each entry in Items is compared with Equals, and a matching POU or rung is scrolled into
      // view. An argument of any other type scrolls nothing, but the focus step below still runs.
      var listbox = this.applicationTreeView;
      if (listbox != null)
      {
        var selectedPouTreeItem = selectedTreeNodeViewModel as PouTreeItemViewModel;
        if (selectedPouTreeItem != null)
        {
          foreach (var pouObj in listbox.Items)
          {
            if (pouObj.Equals(selectedPouTreeItem))
            {
              listbox.ScrollIntoView(pouObj);
            }
          }
        }

        var selectedRungItem = selectedTreeNodeViewModel as RungTreeItemViewModel;
        if (selectedRungItem != null)
        {
          foreach (var rungObj in listbox.Items)
          {
            if (rungObj.Equals(selectedRungItem))
            {
              listbox.ScrollIntoView(rungObj);
            }
          }
        }

        // Sets keyboard focus on the selected item.
        if (listbox.SelectedItem != null)
        {
          // ContainerFromItem returns null when no container has been generated for the item, and
          // in that case focus is not moved.
          var listBoxItem = listbox.ItemContainerGenerator.ContainerFromItem(listbox.SelectedItem) as ListBoxItem;

          if (listBoxItem != null && !listBoxItem.IsFocused)
          {
            // Focus is queued on the dispatcher at Input priority instead of being set inside the
            // current call.
            this.Dispatcher.BeginInvoke(
              DispatcherPriority.Input, new Action(() =>
              {
                listBoxItem.Focus();
                Keyboard.Focus(listBoxItem);
              }));
          }
        }
      }
    }

    /// <summary>
    /// The set focus in application tree view.
    /// </summary>
    public void SetFocusInApplicationTreeView()
    {
      this.SetFocusOnSelectedTreeItem(this.applicationTreeView);
    }

    /// <summary>
    /// The set focus in tool tree view.
    /// </summary>
    public void SetFocusInToolTreeView()
    {
      this.SetFocusOnSelectedTreeItem(this.toolboxTreeView);
    }

    /// <summary>
    /// Sets the focus on selected tree item.
    /// </summary>
    /// <param name="treeView">The tree view.</param>
    private void SetFocusOnSelectedTreeItem(ProgramTreeView.ProgramTreeView treeView)
    {
      // Uses the same container lookup and deferred focus as the end of BringTreeItemIntoView,
      // applied to whichever tree is passed in.
      var listbox = treeView;
      if (listbox != null && listbox.SelectedItem != null)
      {
        var listBoxItem = listbox.ItemContainerGenerator.ContainerFromItem(listbox.SelectedItem) as ListBoxItem;

        if (listBoxItem != null && !listBoxItem.IsFocused)
        {
          this.Dispatcher.BeginInvoke(
            DispatcherPriority.Input, new Action(() =>
            {
              listBoxItem.Focus();
              Keyboard.Focus(listBoxItem);
            }));
        }
      }
    }

    /// <summary>
    /// The get free pou selection by double click.
    /// </summary>
    /// <returns>
    /// The <see cref="Subroutine"/>.
    /// </returns>
    public Subroutine GetFreePouSelectionByDoubleClick()
    {
      // This is the subroutine recorded by the last double click in the selector dialog.
      // AskFreePouSelection resets it to null each time, so null means the last dialog closed
      // without a double click.
      return this._doubleClickRoutine;
    }

    /// <summary>
    /// Return the selected pou
    /// </summary>
    /// <param name="subroutines">List all pou</param>
    /// <param name="defaultItem">Selected pou</param>
    /// <returns>Selected pou</returns>
    public Subroutine AskFreePouSelection(IEnumerable<Subroutine> subroutines, Subroutine defaultItem)
    {
      // Reset before the dialog opens, so an earlier double click cannot leak into this call.
      this._doubleClickRoutine = null;

      var dialogViewModel = new FreePouSelectorViewModel();
      var selectionItems = new List<SubroutineViewModel>();
      // Only FreePou and EventPou subroutines become dialog entries; other subroutine types are
      // not listed.
      foreach (var subroutine in subroutines)
      {
        var routine = subroutine as FreePou;
        if (routine != null)
        {
          selectionItems.Add(new FreePouViewModel(routine));
        }
        else
        {
          var eventPou = subroutine as EventPou;
          if (eventPou != null)
          {
            selectionItems.Add(new EventPouViewModel(eventPou));
          }
        }        
      }

      SubroutineViewModel subrouitneViewItem = null;

      // A non-null default item that is not an EventPou must be a PeriodicPou, because it is cast
      // directly.
      if (defaultItem != null)
      {
        var pouEvent = defaultItem as EventPou;
        if (pouEvent != null)
        {
          subrouitneViewItem = new EventPouViewModel(pouEvent);
        }
        else
        {
          subrouitneViewItem = new PeriodicPouViewModel((PeriodicPou)defaultItem);
        }               
      }

      dialogViewModel.Items.AddRange(selectionItems);
      dialogViewModel.SelectedItem = subrouitneViewItem;
      // A double click passes the dialog's current selection, or null when there is none, to
      // DoubleClickSelectionExecute, which closes the window.
      dialogViewModel.MouseDoubleClickCommand = new RelayCommand(() => this.DoubleClickSelectionExecute(dialogViewModel.SelectedItem != null ? dialogViewModel.SelectedItem.Subroutine : null));

      var dialogInformation = new DialogInformation();
      dialogInformation.AddButtonItem(new DialogButtonItem { Caption = LocalizationResources.lblOk, Result = DialogButtonResult.OK });
      dialogInformation.AddButtonItem(new DialogButtonItem { Caption = LocalizationResources.lblCancel, Result = DialogButtonResult.Cancel });
      dialogInformation.CustomContent = new FreePouSelectorUserControl() { DataContext = dialogViewModel };
      dialogInformation.Title = LocalizationResources.dlgSelectFreePouTitle;

      // The window is kept in a field so that DoubleClickSelectionExecute can close it. It is
      // modal, fixed at 400 by 360, has no window chrome and is centred on the main window.
      this._assistantWindows = new DialogWindow(dialogInformation) { Owner = Application.Current.MainWindow, WindowStyle = WindowStyle.None, Height = 360, Width = 400, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner };
      this._assistantWindows.ShowDialog();

      // The default item is returned unless something is selected and the result is OK or None.
      // Example: with default A, choosing B and pressing Cancel returns A, while choosing B and
      // pressing OK returns B.
      var retStub = defaultItem;
      if (dialogViewModel.SelectedItem != null)
      {
        if (this._assistantWindows.Result == DialogButtonResult.OK ||
            this._assistantWindows.Result == DialogButtonResult.None)
        {
          retStub = dialogViewModel.SelectedItem.Subroutine;
        }
      }
      // Event subscriptions are released only after the selection has been read from the view
      // model.
      dialogViewModel.UnsubscribeEvent();

      return retStub;
    }

    /// <summary>
    /// User has double clicked on sub-routine, close dialog window
    /// </summary>
    /// <param name="sub">double clicked sub-routine</param>
    private void DoubleClickSelectionExecute(Subroutine sub)
    {
      // The routine is stored before the window closes. Setting DialogResult on a window opened
      // with ShowDialog closes it, which returns control to AskFreePouSelection.
      this._doubleClickRoutine = sub;
      this._assistantWindows.DialogResult = true;
    }

    /// <summary>
    /// Handles the SelectionChanged event of the tabControl control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
    private void OnTabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (this.Presenter != null)
      {
        // Index 1 maps to Toolbox and index 0 to Applications; any other index throws, including
        // -1.
        if (this.tabControl.SelectedIndex == 1)
        {
          this.Presenter.TabItemType = TabItemTypeEnum.Toolbox;
        }
        else if (this.tabControl.SelectedIndex == 0)
        {
          this.Presenter.TabItemType = TabItemTypeEnum.Applications;
        }
        else
        {
          throw new NotImplementedException("Another tab item is not already implemented");
        }
      }
    }

    /// <summary>
    /// The application tree view selection changed.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void ApplicationTreeViewSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Only the first added item is used, and items that are not ProgramTreeItemViewModel are
      // ignored. A different item that was still selected is deselected first, so the item held by
      // the presenter does not stay IsSelected beside the new one.
      if (e.AddedItems != null && e.AddedItems.Count > 0)
      {
        var vm = e.AddedItems[0] as ProgramTreeItemViewModel;
        if (vm != null)
        {
          if (this.Presenter.SelectedApplicationItem != null && this.Presenter.SelectedApplicationItem.IsSelected && this.Presenter.SelectedApplicationItem != vm)
          {
            this.Presenter.SelectedApplicationItem.IsSelected = false;
          }

          this.Presenter.SelectedApplicationItem = vm;
        }
      }
    }

    /// <summary>
    /// The application tree view on multi select event.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="multiselectEventArgs">
    /// The multiselect event args.
    /// </param>
    private void ApplicationTreeViewOnMultiSelectEvent(object sender, MultiselectEventArgs multiselectEventArgs)
    {
      // A POU and a rung in the same arguments are both forwarded to the presenter with the args'
      // shift flag. Only the rung path also publishes VirtualizingGridBringIntoViewEvent.
      if (multiselectEventArgs != null)
      {
        var pou = multiselectEventArgs.PouTreeItemViewModel;
        if (pou != null)
        {
          this.Presenter.MultiselectItem(pou, multiselectEventArgs.IsShiftSelect);
        }

        var rung = multiselectEventArgs.RungTreeItemViewModel;
        if (rung != null)
        {
          this.Presenter.MultiselectItem(rung, multiselectEventArgs.IsShiftSelect);
          PresenterHelper.Publish<VirtualizingGridBringIntoViewEvent, EventArgs>(new EventArgs());
        }
      }
    }

    /// <summary>
    /// The application tree view on single select event.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="singleSelectEventArgs">
    /// The singleselect event args.
    /// </param>
    private void ApplicationTreeViewOnSingleSelectEvent(object sender, SingleSelectEventArgs singleSelectEventArgs)
    {
      if (singleSelectEventArgs != null)
      {
        var pou = singleSelectEventArgs.PouTreeItemViewModel;
        if (pou != null)
        {
          // The previously selected item is deselected only when it differs from the clicked POU.
          if (this.Presenter.SelectedApplicationItem != null && this.Presenter.SelectedApplicationItem.IsSelected && this.Presenter.SelectedApplicationItem != pou)
          {
            this.Presenter.SelectedApplicationItem.IsSelected = false;
          }

          // A plain click on the POU selected makes it the only one selected (setting it again keeps the others).
          var workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
          if (this.Presenter.SelectedApplicationItem == pou)
          {
            workspace.SelectPou(workspace.GetPouController(pou.Id), false);
          }

          this.Presenter.SelectedApplicationItem = pou;
        }

        var rung = singleSelectEventArgs.RungTreeItemViewModel;
        if (rung != null)
        {
          // The same deselect rule applies to rungs.
          if (this.Presenter.SelectedApplicationItem != null && this.Presenter.SelectedApplicationItem.IsSelected && this.Presenter.SelectedApplicationItem != rung)
          {
            this.Presenter.SelectedApplicationItem.IsSelected = false;
          }

          // Clicking the rung that is already selected calls SelectRung again through the current
          // IlLadderController, matching the POU case above; without such a controller, only the
          // presenter's selection changes.
          var ladderController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().SelectedPouController as IlLadderController;
          if (this.Presenter.SelectedApplicationItem == rung && ladderController != null)
          {
            ladderController.SelectRung(ladderController.GetRungController(rung.Id), true, true);
          }

          this.Presenter.SelectedApplicationItem = rung;
          // Published after the presenter's selection is updated, so subscribers see the new rung.
          PresenterHelper.Publish<VirtualizingGridBringIntoViewEvent, EventArgs>(new EventArgs());
        }
      }
    }

    /// <summary>
    /// The toolbox tree view selection changed.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The e.
    /// </param>
    private void ToolboxTreeViewSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Same rules as ApplicationTreeViewSelectionChanged, applied to the toolbox tree and the
      // presenter's SelectedToolboxItem.
      if (e.AddedItems != null && e.AddedItems.Count > 0)
      {
        var vm = e.AddedItems[0] as ProgramTreeItemViewModel;
        if (vm != null)
        {
          if (this.Presenter.SelectedToolboxItem != null && this.Presenter.SelectedToolboxItem.IsSelected && this.Presenter.SelectedToolboxItem != vm)
          {
            this.Presenter.SelectedToolboxItem.IsSelected = false;
          }

          this.Presenter.SelectedToolboxItem = vm;
        }
      }
    }
  }
}
