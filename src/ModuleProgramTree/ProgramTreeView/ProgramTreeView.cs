/*
 * Shows tree nodes in a ListBox by handing the bound TreeDataSource collection of root nodes to a
 * private ProgramTreeViewModel, whose Items list becomes the ListBox ItemsSource. Later additions,
 * removals and resets of that root collection reach the model through a CollectionChanged
 * subscription, which moves to the new collection whenever the source is replaced. Mouse presses
 * on POU or rung items become single-select or multi-select events for listeners, with Ctrl or
 * Shift choosing multi-select. A double-click toggles a node's expansion when DoubleClickExpand is
 * on. IsSelectionUnique is passed to the model at construction and again on every change.
 */
using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView
{
   public partial class ProgramTreeView : ListBox
   {
      #region Fields
      /// <summary>
      /// Assigned once in the constructor and shared by the property callbacks and event handlers;
      /// its Items list is what the ListBox actually displays.
      /// </summary>
      private readonly ProgramTreeViewModel _treeViewModel;
      /// <summary>
      /// Holds the root node collection; its change callback fills the model, sets ItemsSource and
      /// moves the CollectionChanged subscription to the new collection.
      /// </summary>
      public static readonly DependencyProperty TreeDataSourceProperty =
            DependencyProperty.Register("TreeDataSource",
           typeof(ObservableCollection<ITreeNodeViewModel>),
           typeof(ProgramTreeView),
           new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnTreeDataSourceChanged)));

      /// <summary>
      /// Defaults to true, so double-clicking a node toggles its expansion unless this is turned
      /// off.
      /// </summary>
      public static readonly DependencyProperty DoubleClickExpandProperty =
           DependencyProperty.Register("DoubleClickExpand",
           typeof(bool),
           typeof(ProgramTreeView),
           new FrameworkPropertyMetadata(true));

      /// <summary>
      /// Defaults to true; the constructor passes the value current at construction, and the change
      /// callback forwards later values to the model.
      /// </summary>
      public static readonly DependencyProperty IsSelectionUniqueProperty =
           DependencyProperty.Register("IsSelectionUnique",
           typeof(bool),
           typeof(ProgramTreeView),
           new FrameworkPropertyMetadata(true, new PropertyChangedCallback(OnIsSelectionUniqueChanged)));
      #endregion

      #region Static Constructor
      static ProgramTreeView()
      {
         //This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class.
         DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgramTreeView), new FrameworkPropertyMetadata(typeof(ProgramTreeView)));
      } 
      #endregion

      #region Instance Constructor
      public ProgramTreeView()
      {
         //Load the GUI
         this.InitializeComponent();

         // Only the value at this moment is passed in; later changes reach the model through
         // OnIsSelectionUniqueChanged.
         _treeViewModel = new ProgramTreeViewModel(IsSelectionUnique);

         this.MouseDoubleClick += OnMouseDoubleClick;
      }  
      #endregion

      #region Public members

      public ObservableCollection<ITreeNodeViewModel> TreeDataSource
      {
         get { return (ObservableCollection<ITreeNodeViewModel>)GetValue(TreeDataSourceProperty); }
         set { SetValue(TreeDataSourceProperty, value); }
      }

      public bool DoubleClickExpand
      {
         get { return (bool)GetValue(DoubleClickExpandProperty); }
         set { SetValue(DoubleClickExpandProperty, value); }
      }

      public bool IsSelectionUnique
      {
         get { return (bool)GetValue(IsSelectionUniqueProperty); }
         set { SetValue(IsSelectionUniqueProperty, value); }
      }

      public event EventHandler<MultiselectEventArgs> MultiSelectEvent;

      public event EventHandler<SingleSelectEventArgs> SingleSelectEvent;
      #endregion

      /// <summary>
      /// Reacts to a preview mouse-down on an item, reading the button and modifier keys at that
      /// moment. Only the DataContext type matters: POU and rung item view models raise events, and
      /// anything else is ignored.
      /// </summary>
      public void OnTreeViewItemPreviewMouseDown(object sender, MouseButtonEventArgs e)
      {
         var treeViewItem = e.OriginalSource as FrameworkElement;
         if (treeViewItem != null)
         {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
               // Modifiers must be exactly Control or exactly Shift; with Ctrl and Shift held
               // together neither test matches, so the press takes the single-select branch.
               if (Keyboard.Modifiers == ModifierKeys.Control || Keyboard.Modifiers == ModifierKeys.Shift)
               {
                  PouTreeItemViewModel pouTreeItemViewModel = treeViewItem.DataContext as PouTreeItemViewModel;
                  if (pouTreeItemViewModel != null)
                  {
                     // Marking the event handled keeps the ListBox from running its own selection
                     // for this press; the bool argument tells listeners whether Shift rather than
                     // Control was held.
                     e.Handled = true;
                     MultiSelectEvent?.Invoke(sender, new MultiselectEventArgs(pouTreeItemViewModel, Keyboard.Modifiers == ModifierKeys.Shift));
                  }

                  RungTreeItemViewModel rungTreeItemViewModel = treeViewItem.DataContext as RungTreeItemViewModel;
                  if (rungTreeItemViewModel != null)
                  {
                     e.Handled = true;
                     MultiSelectEvent?.Invoke(sender, new MultiselectEventArgs(rungTreeItemViewModel, Keyboard.Modifiers == ModifierKeys.Shift));
                  }
               }
               else
               {
                  // For a plain click the event is left unhandled, so the ListBox still selects
                  // the item normally while listeners also get SingleSelectEvent.
                  PouTreeItemViewModel pouTreeItemViewModel = treeViewItem.DataContext as PouTreeItemViewModel;
                  if (pouTreeItemViewModel != null)
                  {
                     SingleSelectEvent?.Invoke(sender, new SingleSelectEventArgs(pouTreeItemViewModel));
                  }

                  RungTreeItemViewModel rungTreeItemViewModel = treeViewItem.DataContext as RungTreeItemViewModel;
                  if (rungTreeItemViewModel != null)
                  {
                     SingleSelectEvent?.Invoke(sender, new SingleSelectEventArgs(rungTreeItemViewModel));
                  }

               }
            }
            else if (Mouse.RightButton == MouseButtonState.Pressed)
            {
               // A right-click on an item that is already subselected is handled here, so the
               // ListBox leaves its current selection unchanged; a right-click on other items
               // passes through.
               PouTreeItemViewModel pouTreeItemViewModel = treeViewItem.DataContext as PouTreeItemViewModel;
               if (pouTreeItemViewModel != null && pouTreeItemViewModel.IsSubselected)
               {
                  e.Handled = true;
               }
               RungTreeItemViewModel rungTreeItemViewModel = treeViewItem.DataContext as RungTreeItemViewModel;
               if (rungTreeItemViewModel != null && rungTreeItemViewModel.IsSubselected)
               {
                  e.Handled = true;
               }
            }
         }
         
      }

      /// <summary>
      /// Runs for each new TreeDataSource value and first unsubscribes from the old collection, so
      /// that collection's later changes no longer reach this view. A null new value leaves
      /// ItemsSource and the model as they are.
      /// </summary>
      private static void OnTreeDataSourceChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
      {
         ProgramTreeView programTreeView = dependencyObject as ProgramTreeView;
         if (programTreeView != null)
         {
            var oldSource = dependencyPropertyChangedEventArgs.OldValue as ObservableCollection<ITreeNodeViewModel>;
            if (oldSource != null)
            {
               oldSource.CollectionChanged -= programTreeView.OnTreeDataSourceCollectionChanged;
            }
            if (programTreeView.TreeDataSource != null)
            {
               // The model gets the roots before ItemsSource points at its Items, and the
               // subscription is added last, so only changes made after this initial add are
               // forwarded.
               programTreeView._treeViewModel.AddRootItems(programTreeView.TreeDataSource);
               programTreeView.ItemsSource = programTreeView._treeViewModel.Items;
               programTreeView.TreeDataSource.CollectionChanged += programTreeView.OnTreeDataSourceCollectionChanged;
            }
         }
      }

      private static void OnIsSelectionUniqueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
      {
         ProgramTreeView programTreeView = dependencyObject as ProgramTreeView;
         // _treeViewModel is still null if the property changes before the instance constructor
         // assigns it, and such a change is not forwarded.
         if (programTreeView != null && programTreeView._treeViewModel != null)
         {
            programTreeView._treeViewModel.IsSelectionUnique = (bool)dependencyPropertyChangedEventArgs.NewValue;
         }
      }

      /// <summary>
      /// Forwards root-collection changes to the model: NewItems are added first and OldItems
      /// removed afterwards, so a Replace adds the new node and then removes the old one.
      /// </summary>
      private void OnTreeDataSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
      {
         // A Reset from ObservableCollection.Clear carries neither NewItems nor OldItems, so
         // clearing the model here is the only handling it gets.
         if (eventArgs.Action == NotifyCollectionChangedAction.Reset)
         {
            _treeViewModel.ClearAll();
         }

         if (eventArgs.NewItems != null)
         {
            foreach (var treeNodeViewModel in eventArgs.NewItems)
            {
               _treeViewModel.AddRootItem((ITreeNodeViewModel) treeNodeViewModel);
            }
         }

         if (eventArgs.OldItems != null)
         {
            foreach (var treeNodeViewModel in eventArgs.OldItems)
            {
               _treeViewModel.RemoveNode((ITreeNodeViewModel) treeNodeViewModel);
            }
         }
      }

      /// <summary>
      /// Wired in the constructor. With DoubleClickExpand false the event passes through untouched;
      /// otherwise any ITreeNodeViewModel under the mouse flips IsExpanded and the event is marked
      /// handled.
      /// </summary>
      private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
      {
         if (DoubleClickExpand)
         {
            var treeViewItem = e.OriginalSource as FrameworkElement;
            if (treeViewItem != null)
            {
               ITreeNodeViewModel treeNodeViewModel = treeViewItem.DataContext as ITreeNodeViewModel;
               if (treeNodeViewModel != null)
               {
                  treeNodeViewModel.IsExpanded = !treeNodeViewModel.IsExpanded;
                  e.Handled = true;
               }
            }
         }
      }
   }
}
