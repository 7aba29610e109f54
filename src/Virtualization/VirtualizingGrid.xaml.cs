/*
 * Each item in ItemsSource gets one grid definition along the main axis, and real visuals exist
 * only for the inclusive index range held in _firstRenderedIndex and _lastRenderedIndex.
 * UpdateVirtualizationBounds recomputes that range from ItemSizes and the ViewportMonitor's Start
 * and End. Property changes, collection notifications and viewport events lead either to a full
 * ResetChildren rebuild or to incremental re-indexing, and each path ends by writing ItemSizes
 * back onto the definitions. A visual's Grid.Row or Grid.Column is the only record of which item
 * it shows, so BuildIndexesToChildren rebuilds the index map from the grid on every call. Mouse
 * handlers attached in AssignChild turn clicks into rung selection through the workspace
 * controller resolved from the service locator.
 */
using Microsoft.Practices.Prism;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization
{
  public partial class VirtualizingGrid : UserControl
  {
    /// <summary>
    /// Upper limit on real children kept outside the rendered range when UseUiElementBuffer is on;
    /// RefreshVirtualizedChildren liberates only the excess over this count.
    /// </summary>
    private const int MaxUiElementLoaded = 25;
    /// <summary>
    /// Used for a NaN entry in ItemSizes, so that definition sizes to its content.
    /// </summary>
    private static readonly GridLength GridLengthAuto = new GridLength(1, GridUnitType.Auto);
    /// <summary>
    /// Given to every definition past the end of ItemSizes, and to all of them when ItemSizes is
    /// null.
    /// </summary>
    private static readonly GridLength GridLengthStar = new GridLength(1, GridUnitType.Star);
    /// <summary>
    /// Defaults to Vertical. A change resets all children, because the orientation decides whether
    /// rows or columns are used and sets every Grid.Row and Grid.Column value.
    /// </summary>
    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof (Orientation), typeof (VirtualizingGrid), new UIPropertyMetadata(Orientation.Vertical, (sender, e) => ((VirtualizingGrid) sender).OnOrientationChanged()));
    /// <summary>
    /// Any IList is accepted, but only an INotifyCollectionChanged source gets incremental updates;
    /// for any other list, only assigning a new list rebuilds the grid.
    /// </summary>
    public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof (IList), typeof (VirtualizingGrid), new UIPropertyMetadata((sender, e) => ((VirtualizingGrid) sender).OnDataSourceChanged(e)));
    /// <summary>
    /// Template for real children. Its root must be a FrameworkElement, and a template with no
    /// content throws as soon as it is assigned.
    /// </summary>
    public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof (DataTemplate), typeof (VirtualizingGrid), new UIPropertyMetadata((sender, e) => ((VirtualizingGrid) sender).OnItemTemplateChanged()));
    /// <summary>
    /// Template for placeholders used during scrolling. Its root only has to be a UIElement.
    /// </summary>
    public static readonly DependencyProperty LowCostItemTemplateProperty = DependencyProperty.Register("LowCostItemTemplate", typeof (DataTemplate), typeof (VirtualizingGrid), new UIPropertyMetadata((sender, e) => ((VirtualizingGrid) sender).OnLowCostItemTemplateChanged()));
    /// <summary>
    /// Binds two-way by default. A non-null value scrolls the viewport to the item unless tracking
    /// is switched off.
    /// </summary>
    public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof (object), typeof (VirtualizingGrid), new FrameworkPropertyMetadata((sender, e) => VirtualizingGrid.OnSelectedItemChanged(sender, e)) { BindsTwoWayByDefault = true });
    public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof (IList), typeof (VirtualizingGrid), new FrameworkPropertyMetadata());
    /// <summary>
    /// One main-axis length per item, in the same order as ItemsSource. Virtualization is on only
    /// when this and ViewportMonitor are both set.
    /// </summary>
    public static readonly DependencyProperty ItemSizesProperty = DependencyProperty.Register("ItemSizes", typeof (IList<double>), typeof (VirtualizingGrid), new UIPropertyMetadata((sender, e) => ((VirtualizingGrid) sender).OnItemSizesChanged(e)));
    public static readonly DependencyProperty ViewportMonitorProperty = DependencyProperty.Register("ViewportMonitor", typeof (IViewportMonitor), typeof (VirtualizingGrid), new UIPropertyMetadata(null, (sender, e) => ((VirtualizingGrid) sender).OnViewportMonitorChanged(e)));
    /// <summary>
    /// Selects the click path in ChildMouseLeftButtonDown: InstructionLine only checks the parent
    /// rung, while Generic performs rung selection.
    /// </summary>
    public static readonly DependencyProperty VirtualizedElementTypeProperty = DependencyProperty.Register("VirtualizedElementType", typeof (VirtualizableElement), typeof (VirtualizingGrid), new UIPropertyMetadata(VirtualizableElement.Generic));
    /// <summary>
    /// Private attached flag that separates placeholders from real children in the index maps and
    /// in RefreshVirtualizedChildren.
    /// </summary>
    private static readonly DependencyProperty IsLowCostProperty = DependencyProperty.RegisterAttached("IsLowCost", typeof (bool), typeof (VirtualizingGrid), new UIPropertyMetadata(false));
    private static readonly DependencyProperty UseUiElementBufferProperty = DependencyProperty.RegisterAttached("UseUiElementBuffer", typeof (bool), typeof (VirtualizingGrid), new UIPropertyMetadata(false));
    /// <summary>
    /// Inclusive range of indices that should have real children. A value of -1 in both means
    /// nothing is visible or there are no items. Without virtualization the range is 0..Count-1.
    /// </summary>
    private int _firstRenderedIndex = -1;
    private int _lastRenderedIndex = -1;
    /// <summary>
    /// Cleared for the length of a click, so the SelectedItem change that the click makes does not
    /// scroll the viewport.
    /// </summary>
    private bool _trackSelectedChange = true;
    /// <summary>
    /// Set by Unloaded, so that a grid loaded again (its tab shown again) takes back what Unloaded dropped.
    /// </summary>
    private bool _isUnloaded;

    public Orientation Orientation
    {
      get
      {
        return (Orientation) this.GetValue(OrientationProperty);
      }
      set
      {
        this.SetValue(OrientationProperty, value);
      }
    }

    public IList ItemsSource
    {
      get
      {
        return (IList) this.GetValue(ItemsSourceProperty);
      }
      set
      {
        this.SetValue(ItemsSourceProperty, value);
      }
    }

    public DataTemplate ItemTemplate
    {
      get
      {
        return (DataTemplate) this.GetValue(ItemTemplateProperty);
      }
      set
      {
        this.SetValue(ItemTemplateProperty, value);
      }
    }

    public DataTemplate LowCostItemTemplate
    {
      get
      {
        return (DataTemplate) this.GetValue(LowCostItemTemplateProperty);
      }
      set
      {
        this.SetValue(LowCostItemTemplateProperty, value);
      }
    }

    public object SelectedItem
    {
      get
      {
        return this.GetValue(SelectedItemProperty);
      }
      set
      {
        this.SetValue(SelectedItemProperty, value);
      }
    }

    public IList SelectedItems
    {
      get
      {
        return (IList) this.GetValue(SelectedItemsProperty);
      }
      set
      {
        this.SetValue(SelectedItemsProperty, value);
      }
    }

    public IList<double> ItemSizes
    {
      get
      {
        return (IList<double>) this.GetValue(ItemSizesProperty);
      }
      set
      {
        this.SetValue(ItemSizesProperty, value);
      }
    }

    public IViewportMonitor ViewportMonitor
    {
      get
      {
        return (IViewportMonitor) this.GetValue(ViewportMonitorProperty);
      }
      set
      {
        this.SetValue(ViewportMonitorProperty, value);
      }
    }

    public VirtualizableElement VirtualizedElementType
    {
      get
      {
        return (VirtualizableElement) this.GetValue(VirtualizedElementTypeProperty);
      }
      set
      {
        this.SetValue(VirtualizedElementTypeProperty, value);
      }
    }

    private static bool GetIsLowCost(UIElement obj)
    {
      return (bool) obj.GetValue(IsLowCostProperty);
    }

    private static void MarkLowCost(UIElement obj)
    {
      obj.SetValue(IsLowCostProperty, true);
    }

    public bool UseUiElementBuffer
    {
      get
      {
        return (bool) this.GetValue(UseUiElementBufferProperty);
      }
      set
      {
        this.SetValue(UseUiElementBufferProperty, value);
      }
    }

    /// <summary>
    /// Real children need both a template and an items source.
    /// </summary>
    private bool CanSpawnChildren
    {
      get
      {
        if (this.ItemTemplate != null)
          return this.ItemsSource != null;
        return false;
      }
    }

    /// <summary>
    /// Placeholders need both the low-cost template and an items source.
    /// </summary>
    private bool CanSpawnLowCostChildren
    {
      get
      {
        if (this.LowCostItemTemplate != null)
          return this.ItemsSource != null;
        return false;
      }
    }

    /// <summary>
    /// Virtualizing needs both the per-item sizes and the monitor that supplies the visible range.
    /// </summary>
    private bool CanVirtualize
    {
      get
      {
        if (this.ItemSizes != null)
          return this.ViewportMonitor != null;
        return false;
      }
    }

    /// <summary>
    /// True when ItemSizes and ViewportMonitor are both set or both null. When only one is set,
    /// ResetChildren spawns nothing and waits for the other.
    /// </summary>
    private bool IsVirtualizationDecided
    {
      get
      {
        return !((this.ItemSizes == null) ^ (this.ViewportMonitor == null));
      }
    }

    /// <summary>
    /// Returns placeholders as well as real children. Returns null only before PART_Grid exists.
    /// </summary>
    public IEnumerable<FrameworkElement> VisualChildren
    {
      get
      {
        if (this.PART_Grid != null)
          return this.PART_Grid.Children.Cast<FrameworkElement>();
        return null;
      }
    }

    /// <summary>
    /// ChildCreated fires right after the template is loaded and before the element has data or a
    /// position. ChildAssigned fires once the DataContext and grid index are set.
    /// </summary>
    public event EventHandler<ChildInOutEventArgs> ChildCreated;

    public event EventHandler<ChildAssignedEventArgs> ChildAssigned;

    /// <summary>
    /// Raised after a child's click handlers are removed; the element may still be in the grid when
    /// ResetChildren is clearing it.
    /// </summary>
    public event EventHandler<ChildInOutEventArgs> ChildLiberated;

    /// <summary>
    /// ChildrenResetting fires before the grid is emptied, and ChildrenResetted fires after the
    /// rebuild with whether children could be spawned.
    /// </summary>
    public event EventHandler<EventArgs> ChildrenResetting;

    public event EventHandler<ChildrenResettedEventArgs> ChildrenResetted;

    public event EventHandler<EventArgs> ItemsSourceChanged;

    /// <summary>
    /// Raised after a change that can alter what is drawn inside the viewport.
    /// </summary>
    public event EventHandler<EventArgs> VisualChanged;

    /// <summary>
    /// Exits early on a null item, so clearing the selection never scrolls.
    /// </summary>
    private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      VirtualizingGrid virtualizingGrid = sender as VirtualizingGrid;
      if (virtualizingGrid == null || virtualizingGrid.SelectedItem == null || !virtualizingGrid._trackSelectedChange)
        return;
      virtualizingGrid.BringIntoView(virtualizingGrid.SelectedItem);
    }

    /// <summary>
    /// The collection-change subscription moves from the old list to the new one before the
    /// rebuild, so the previous list can no longer re-index this grid. The selection is then
    /// cleared, because it belongs to the old items.
    /// </summary>
    private void OnDataSourceChanged(DependencyPropertyChangedEventArgs e)
    {
      INotifyCollectionChanged oldCollection = e.OldValue as INotifyCollectionChanged;
      if (oldCollection != null)
        oldCollection.CollectionChanged -= this.OnDataSourceContentChanged;
      INotifyCollectionChanged newCollection = e.NewValue as INotifyCollectionChanged;
      if (newCollection != null)
        newCollection.CollectionChanged += this.OnDataSourceContentChanged;
      this.ResetChildren();
      this.SelectedItem = null;
      this.OnItemsSourceChanged();
    }

    private void OnItemsSourceChanged()
    {
      EventHandler<EventArgs> itemsSourceChanged = this.ItemsSourceChanged;
      if (itemsSourceChanged == null)
        return;
      itemsSourceChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Existing visuals are re-indexed in place only while virtualizing; every other case rebuilds
    /// the grid. A Replace is ignored, so the replaced slot keeps its current visual and
    /// DataContext.
    /// </summary>
    private void OnDataSourceContentChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (this.CanVirtualize)
      {
        switch (e.Action)
        {
          case NotifyCollectionChangedAction.Add:
            this.OnDataAdded(e.NewStartingIndex);
            break;
          case NotifyCollectionChangedAction.Remove:
            this.OnDataRemoved(e.OldStartingIndex);
            break;
          case NotifyCollectionChangedAction.Replace:
            break;
          case NotifyCollectionChangedAction.Move:
            this.OnDataMoved(e.OldStartingIndex, e.NewStartingIndex);
            break;
          case NotifyCollectionChangedAction.Reset:
            this.ResetChildren();
            break;
        }
      }
      else
        this.ResetChildren();
    }

    /// <summary>
    /// Runs after the list already holds the new item, so Count is the new count. The index map is
    /// taken before anything moves, so re-indexing cannot collide. Example: children at 2, 3 and 4
    /// with an item added at 3 become 2, 4 and 5, and a new child is made at 3 if 3 lies in the new
    /// range.
    /// </summary>
    private void OnDataAdded(int additionIndex)
    {
      Dictionary<int, FrameworkElement> children = this.BuildIndexesToChildren();
      this.UpdateVirtualizationBounds();
      // Definitions are identical until sizes are mapped onto them, so one is appended at the end
      // instead of inserted.
      if (this.Orientation == Orientation.Horizontal)
      {
        this.PART_Grid.ColumnDefinitions.Add(new ColumnDefinition());
      }
      else
      {
        this.PART_Grid.RowDefinitions.Add(new RowDefinition());
      }
      // Old indices run up to Count-2, the last position that existed before the addition.
      for (int index = additionIndex; index < this.ItemsSource.Count - 1; ++index)
      {
        if (children.ContainsKey(index))
          this.SetIndex(children[index], index + 1);
      }
      this.MapSizesOntoChildren();
      // An addition outside the rendered range gets no visual and raises no VisualChanged.
      if (additionIndex < this._firstRenderedIndex || additionIndex > this._lastRenderedIndex)
        return;
      this.AssignChild(this.CreateChild(), this.ItemsSource[additionIndex], additionIndex);
      this.OnVisualChanged();
    }

    /// <summary>
    /// Count is already the reduced count, so the shifting loop runs up to the old last index,
    /// Count. The removed item's child is liberated and later children move down one.
    /// RefreshVirtualizedChildren then fills or trims the children against the new bounds.
    /// </summary>
    private void OnDataRemoved(int index)
    {
      Dictionary<int, FrameworkElement> children = this.BuildIndexesToChildren();
      this.UpdateVirtualizationBounds();
      if (this.Orientation == Orientation.Horizontal)
      {
        this.PART_Grid.ColumnDefinitions.Remove(this.PART_Grid.ColumnDefinitions[this.PART_Grid.ColumnDefinitions.Count - 1]);
      }
      else
      {
        this.PART_Grid.RowDefinitions.Remove(this.PART_Grid.RowDefinitions[this.PART_Grid.RowDefinitions.Count - 1]);
      }
      if (children.ContainsKey(index))
        this.LiberateChild(children[index], true);
      for (int childIndex = index + 1; childIndex < this.ItemsSource.Count + 1; ++childIndex)
      {
        if (children.ContainsKey(childIndex))
          this.SetIndex(children[childIndex], childIndex - 1);
      }
      this.MapSizesOntoChildren();
      this.RefreshVirtualizedChildren();
      // A removal after the last rendered index cannot change what is shown.
      if (index > this._lastRenderedIndex)
        return;
      this.OnVisualChanged();
    }

    /// <summary>
    /// The grid positions of the visuals at the two indices are exchanged. If only one index has a
    /// visual, that visual moves to the other index, and a fresh child is built for the slot it
    /// left, bound to the item now stored there.
    /// </summary>
    private void OnDataMoved(int oldIndex, int newIndex)
    {
      Dictionary<int, FrameworkElement> children = this.BuildIndexesToChildren();
      bool hasOldChild = children.ContainsKey(oldIndex);
      bool hasNewChild = children.ContainsKey(newIndex);
      if (hasNewChild && hasOldChild)
      {
        this.SetIndex(children[oldIndex], newIndex);
        this.SetIndex(children[newIndex], oldIndex);
      }
      else if (hasNewChild)
      {
        this.SetIndex(children[newIndex], oldIndex);
        this.AssignChild(this.CreateChild(), this.ItemsSource[newIndex], newIndex);
      }
      else if (hasOldChild)
      {
        this.SetIndex(children[oldIndex], newIndex);
        this.AssignChild(this.CreateChild(), this.ItemsSource[oldIndex], oldIndex);
      }
      this.RefreshVirtualizedChildren();
      if (Math.Min(oldIndex, newIndex) > this._lastRenderedIndex)
        return;
      this.OnVisualChanged();
    }

    /// <summary>
    /// Handlers move from the old monitor to the new one, and the grid is rebuilt against the new
    /// monitor's range.
    /// </summary>
    private void OnViewportMonitorChanged(DependencyPropertyChangedEventArgs e)
    {
      IViewportMonitor oldMonitor = e.OldValue as IViewportMonitor;
      if (oldMonitor != null)
      {
        oldMonitor.ViewportChangedFinal -= this.OnViewportChangedFinal;
        oldMonitor.ViewportChangedIntermediate -= this.OnViewportChangedIntermediate;
      }
      IViewportMonitor newMonitor = e.NewValue as IViewportMonitor;
      if (newMonitor != null)
      {
        newMonitor.ViewportChangedFinal += this.OnViewportChangedFinal;
        newMonitor.ViewportChangedIntermediate += this.OnViewportChangedIntermediate;
      }
      this.ResetChildren();
    }

    /// <summary>
    /// Once the viewport settles, the real children are brought in line with the new bounds, which
    /// also removes every placeholder.
    /// </summary>
    private void OnViewportChangedFinal(object sender, EventArgs e)
    {
      this.RefreshVirtualizedChildren();
      this.OnVisualChanged();
    }

    /// <summary>
    /// While scrolling, only placeholders are added and no real children are created. Two
    /// placeholders at one index are reported as VirtualizationSynchronizationException, and the
    /// whole grid is then rebuilt.
    /// </summary>
    private void OnViewportChangedIntermediate(object sender, EventArgs e)
    {
      if (!this.CanSpawnLowCostChildren)
        return;
      try
      {
        this.SpawnVisibleLowCostChildren();
      }
      catch (VirtualizationSynchronizationException)
      {
        this.ResetChildren();
      }
    }

    /// <summary>
    /// Row and column assignments all depend on the orientation, so a full rebuild follows.
    /// </summary>
    private void OnOrientationChanged()
    {
      ViewportServices.SetViewportOrientation(this, this.Orientation);
      this.ResetChildren();
    }

    /// <summary>
    /// A reset happens when either the old or the new value is not an INotifyCollectionChanged,
    /// null included. Only a swap between two observable lists keeps the existing children and just
    /// refreshes the bounds and lengths.
    /// </summary>
    private void OnItemSizesChanged(DependencyPropertyChangedEventArgs e)
    {
      bool mustReset = false;
      INotifyCollectionChanged oldSizes = e.OldValue as INotifyCollectionChanged;
      if (oldSizes != null)
        oldSizes.CollectionChanged -= this.OnItemSizesContentChanged;
      else
        mustReset = true;
      INotifyCollectionChanged newSizes = e.NewValue as INotifyCollectionChanged;
      if (newSizes != null)
        newSizes.CollectionChanged += this.OnItemSizesContentChanged;
      else
        mustReset = true;
      if (mustReset)
      {
        this.ResetChildren();
      }
      else
      {
        if (this.CanVirtualize)
          this.RefreshVirtualizedChildren();
        this.MapSizesOntoChildren();
      }
    }

    private void OnItemSizesContentChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Replacing a length with an equal one, such as 20.0 with 20.0, changes nothing and returns
      // early. Only the first replaced value is compared.
      if (e.Action == NotifyCollectionChangedAction.Replace && (double) e.NewItems[0] == (double) e.OldItems[0])
        return;
      if (this.CanVirtualize)
        this.RefreshVirtualizedChildren();
      this.MapSizesOntoChildren();
      this.OnVisualChanged();
    }

    /// <summary>
    /// A null template is allowed and leaves the grid empty after the reset.
    /// </summary>
    private void OnItemTemplateChanged()
    {
      if (this.ItemTemplate != null && !this.ItemTemplate.HasContent)
        throw new InvalidOperationException(JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources.NonLocalizedExceptions.EmptyTemplate);
      this.ResetChildren();
    }

    /// <summary>
    /// Only validated here. New placeholders use this template on the next intermediate viewport
    /// event.
    /// </summary>
    private void OnLowCostItemTemplateChanged()
    {
      if (this.LowCostItemTemplate != null && !this.LowCostItemTemplate.HasContent)
        throw new InvalidOperationException(JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources.NonLocalizedExceptions.EmptyTemplate);
    }

    /// <summary>
    /// Raises VisualChanged immediately, on the calling thread.
    /// </summary>
    private void OnVisualChanged()
    {
      this.OnVisualChangedTemporizationOver();
    }

    private void OnVisualChangedTemporizationOver()
    {
      EventHandler<EventArgs> visualChanged = this.VisualChanged;
      if (visualChanged == null)
        return;
      visualChanged(this, EventArgs.Empty);
    }

    public VirtualizingGrid()
    {
      this.InitializeComponent();
      // Unloaded is the only place where the subscriptions to the sources and the monitor are
      // dropped.
      this.Unloaded += this.OnUnloaded;
      this.Loaded += this.OnLoaded;
    }

    /// <summary>
    /// A grid loaded again takes back the subscriptions Unloaded dropped and its sizes (read again
    /// from their binding), and is rebuilt.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      if (!this._isUnloaded)
        return;
      this._isUnloaded = false;
      INotifyCollectionChanged itemsSource = this.ItemsSource as INotifyCollectionChanged;
      if (itemsSource != null)
        itemsSource.CollectionChanged += this.OnDataSourceContentChanged;
      if (this.ViewportMonitor != null)
      {
        this.ViewportMonitor.ViewportChangedFinal += this.OnViewportChangedFinal;
        this.ViewportMonitor.ViewportChangedIntermediate += this.OnViewportChangedIntermediate;
      }
      BindingExpression itemSizes = BindingOperations.GetBindingExpression(this, ItemSizesProperty);
      if (itemSizes != null)
        itemSizes.UpdateTarget();
      this.ResetChildren();
    }

    /// <summary>
    /// Setting ItemSizes to null (its binding kept for OnLoaded) runs OnItemSizesChanged with a null
    /// new value, which calls ResetChildren. Since the monitor is still set, nothing is respawned, so unloading empties
    /// the grid and raises ChildLiberated for each child. ItemsSource and ViewportMonitor keep
    /// their values; only this grid's handlers are removed.
    /// </summary>
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      this._isUnloaded = true;
      if (this.ItemSizes != null)
      {
        INotifyCollectionChanged itemSizes = this.ItemSizes as INotifyCollectionChanged;
        if (itemSizes != null)
          itemSizes.CollectionChanged -= this.OnItemSizesContentChanged;
        this.SetCurrentValue(ItemSizesProperty, null);
      }
      if (this.ViewportMonitor != null)
      {
        this.ViewportMonitor.ViewportChangedFinal -= this.OnViewportChangedFinal;
        this.ViewportMonitor.ViewportChangedIntermediate -= this.OnViewportChangedIntermediate;
      }
      if (this.ItemsSource == null)
        return;
      INotifyCollectionChanged itemsSource = this.ItemsSource as INotifyCollectionChanged;
      if (itemsSource == null)
        return;
      itemsSource.CollectionChanged -= this.OnDataSourceContentChanged;
    }

    /// <summary>
    /// Full rebuild, used by every property change and by any collection change that cannot be
    /// applied incrementally.
    /// </summary>
    private void ResetChildren()
    {
      EventHandler<EventArgs> childrenResetting = this.ChildrenResetting;
      if (childrenResetting != null)
        childrenResetting(this, new EventArgs());
      this.PART_Grid.ColumnDefinitions.Clear();
      this.PART_Grid.RowDefinitions.Clear();
      // Children are liberated without being removed while the collection is enumerated, and Clear
      // then removes them all at once.
      foreach (UIElement uiElement in this.PART_Grid.Children)
        this.LiberateChild((FrameworkElement) uiElement, false);
      this.PART_Grid.Children.Clear();
      // The viewport is moved back to its start before the new bounds are read from it.
      if (this.ViewportMonitor != null)
        this.ViewportMonitor.SetStartOffset(0.0);
      this.UpdateVirtualizationBounds();
      // When only one of ItemSizes and ViewportMonitor is set, neither branch runs and the grid
      // stays empty.
      if (this.CanSpawnChildren)
      {
        if (this.CanVirtualize)
          this.SpawnVirtualizedChildren();
        else if (this.IsVirtualizationDecided)
          this.SpawnNonVirtualizedChildren();
      }
      // Lengths are mapped after the definitions exist, because MapSizesOntoChildren only writes
      // to existing definitions.
      this.MapSizesOntoChildren();
      EventHandler<ChildrenResettedEventArgs> childrenResetted = this.ChildrenResetted;
      if (childrenResetted == null)
        return;
      childrenResetted(this, new ChildrenResettedEventArgs(this.CanSpawnChildren));
    }

    /// <summary>
    /// One definition and one real child per item, with no range check. This path runs only when
    /// neither ItemSizes nor a monitor is set.
    /// </summary>
    private void SpawnNonVirtualizedChildren()
    {
      int index = 0;
      foreach (object dataItem in this.ItemsSource)
      {
        if (this.Orientation == Orientation.Horizontal)
        {
          this.PART_Grid.ColumnDefinitions.Add(new ColumnDefinition());
        }
        else
        {
          this.PART_Grid.RowDefinitions.Add(new RowDefinition());
        }
        this.AssignChild(this.CreateChild(), dataItem, index++);
      }
    }

    /// <summary>
    /// The root must be a FrameworkElement because real children need a DataContext and mouse
    /// handlers. Otherwise the exception names the actual root type, and the content is loaded a
    /// second time to get it.
    /// </summary>
    private FrameworkElement CreateChild()
    {
      FrameworkElement frameworkElement = this.ItemTemplate.LoadContent() as FrameworkElement;
      if (frameworkElement == null)
        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources.NonLocalizedExceptions.TemplateIsNotValidType, new object[3]
        {
          "ItemTemplate",
          this.ItemTemplate.LoadContent().GetType().FullName,
          typeof (FrameworkElement).FullName
        }));
      EventHandler<ChildInOutEventArgs> childCreated = this.ChildCreated;
      if (childCreated != null)
        childCreated(this, new ChildInOutEventArgs(frameworkElement));
      return frameworkElement;
    }

    /// <summary>
    /// The click handlers that AssignChild attached are detached, so an element a listener keeps no
    /// longer drives selection. ResetChildren passes false because it clears the collection itself.
    /// </summary>
    private void LiberateChild(FrameworkElement child, bool removeFromVisualTree)
    {
      child.MouseLeftButtonDown -= this.ChildMouseLeftButtonDown;
      child.PreviewMouseRightButtonDown -= this.ChildPreviewMouseRightButtonDown;
      if (removeFromVisualTree)
        this.PART_Grid.Children.Remove(child);
      EventHandler<ChildInOutEventArgs> childLiberated = this.ChildLiberated;
      if (childLiberated == null)
        return;
      childLiberated(this, new ChildInOutEventArgs(child));
    }

    /// <summary>
    /// Binds the item, wires both mouse handlers and places the child on a one-cell span at its
    /// index. Listeners are told only once the child is in the grid.
    /// </summary>
    private void AssignChild(FrameworkElement child, object dataItem, int index)
    {
      child.DataContext = dataItem;
      child.MouseLeftButtonDown += this.ChildMouseLeftButtonDown;
      child.PreviewMouseRightButtonDown += this.ChildPreviewMouseRightButtonDown;
      child.SetValue(Grid.RowSpanProperty, 1);
      child.SetValue(Grid.ColumnSpanProperty, 1);
      this.SetIndex(child, index);
      if (this.BuildIndexesToChildren().ContainsKey(index))
        this.PART_Grid.Children.RemoveAt(index);
      this.PART_Grid.Children.Add(child);
      EventHandler<ChildAssignedEventArgs> childAssigned = this.ChildAssigned;
      if (childAssigned == null)
        return;
      childAssigned(this, new ChildAssignedEventArgs(child, dataItem, index));
    }

    /// <summary>
    /// The main-axis value holds the item index, and the cross-axis value is always 0, because the
    /// grid has only one row or one column.
    /// </summary>
    private void SetIndex(FrameworkElement child, int index)
    {
      if (this.Orientation == Orientation.Horizontal)
      {
        child.SetValue(Grid.ColumnProperty, index);
        child.SetValue(Grid.RowProperty, 0);
      }
      else
      {
        child.SetValue(Grid.RowProperty, index);
        child.SetValue(Grid.ColumnProperty, 0);
      }
    }

    /// <summary>
    /// Every item still gets a definition, so the grid keeps its full scroll length, but only items
    /// within the bounds get a child. Example: 100 items with bounds 10..14 give 100 rows and 5
    /// children.
    /// </summary>
    private void SpawnVirtualizedChildren()
    {
      int index = 0;
      foreach (object dataItem in this.ItemsSource)
      {
        if (this.Orientation == Orientation.Horizontal)
        {
          this.PART_Grid.ColumnDefinitions.Add(new ColumnDefinition());
        }
        else
        {
          this.PART_Grid.RowDefinitions.Add(new RowDefinition());
        }
        if (index < this._firstRenderedIndex)
          ++index;
        else if (index <= this._lastRenderedIndex)
        {
          FrameworkElement child = this.CreateChild();
          this.AssignChild(child, dataItem, index++);
        }
      }
    }

    /// <summary>
    /// A placeholder is marked low-cost first, so the index maps can tell it apart. It gets no
    /// click handlers and raises no child events, and its DataContext is set only if it is a
    /// FrameworkElement.
    /// </summary>
    private void CreateAndAssignLowCostChild(int index)
    {
      UIElement uiElement = this.LowCostItemTemplate.LoadContent() as UIElement;
      if (uiElement == null)
        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources.NonLocalizedExceptions.TemplateIsNotValidType, new object[3]
        {
          "LowCostItemTemplate",
          this.LowCostItemTemplate.LoadContent().GetType().FullName,
          typeof (UIElement).FullName
        }));
      VirtualizingGrid.MarkLowCost(uiElement);
      uiElement.SetValue(Grid.RowSpanProperty, 1);
      uiElement.SetValue(Grid.ColumnSpanProperty, 1);
      if (this.Orientation == Orientation.Horizontal)
      {
        uiElement.SetValue(Grid.ColumnProperty, index);
        uiElement.SetValue(Grid.RowProperty, 0);
      }
      else
      {
        uiElement.SetValue(Grid.RowProperty, index);
        uiElement.SetValue(Grid.ColumnProperty, 0);
      }
      FrameworkElement frameworkElement = uiElement as FrameworkElement;
      if (frameworkElement != null)
        frameworkElement.DataContext = this.ItemsSource[index];
      this.PART_Grid.Children.Add(uiElement);
    }

    /// <summary>
    /// Reconciles the grid with the bounds in four steps: recompute the bounds, drop the
    /// out-of-range children, create the missing in-range ones, and remove every placeholder.
    /// </summary>
    private void RefreshVirtualizedChildren()
    {
      this.UpdateVirtualizationBounds();
      Dictionary<int, FrameworkElement> children = this.BuildIndexesToChildren();
      // When nothing is visible, the existing children and placeholders are left untouched.
      if (this._lastRenderedIndex < 0)
        return;
      List<FrameworkElement> outOfBoundsChildren = children.Where(child => child.Key < this._firstRenderedIndex || child.Key > this._lastRenderedIndex).Select(child => child.Value).ToList();
      if (this.UseUiElementBuffer)
      {
        // Only the excess over the limit is liberated, farthest from the visible range first.
        // Example: bounds 40..45 and 30 out-of-range children give 5 removals; a child at 10
        // (distance 30) goes before one at 50 (distance 5).
        if (outOfBoundsChildren.Count > MaxUiElementLoaded)
        {
          IEnumerable<KeyValuePair<int, FrameworkElement>> childrenBefore = children.Where(child => child.Key < this._firstRenderedIndex);
          IEnumerable<KeyValuePair<int, FrameworkElement>> childrenAfter = children.Where(child => child.Key > this._lastRenderedIndex);
          Dictionary<FrameworkElement, int> distances = new Dictionary<FrameworkElement, int>();
          foreach (KeyValuePair<int, FrameworkElement> keyValuePair in childrenBefore)
          {
            int distance = this._firstRenderedIndex - keyValuePair.Key;
            distances.Add(keyValuePair.Value, distance);
          }
          foreach (KeyValuePair<int, FrameworkElement> keyValuePair in childrenAfter)
          {
            int distance = keyValuePair.Key - this._lastRenderedIndex;
            distances.Add(keyValuePair.Value, distance);
          }
          List<FrameworkElement> farthestFirst = distances.OrderByDescending(e => e.Value).Select(e => e.Key).ToList();
          int excessCount = outOfBoundsChildren.Count - MaxUiElementLoaded;
          for (int index = 0; index < excessCount; ++index)
          {
            FrameworkElement child = farthestFirst[index];
            this.LiberateChild(child, true);
          }
        }
      }
      else
      {
        // Without the buffer, no real child survives outside the range.
        foreach (FrameworkElement child in outOfBoundsChildren)
          this.LiberateChild(child, true);
      }
      // The index map was built before the removals, so it still lists every surviving in-range
      // child, and only the true gaps get new children.
      for (int index = this._firstRenderedIndex; index <= this._lastRenderedIndex; ++index)
      {
        if (!children.ContainsKey(index))
        {
          FrameworkElement child = this.CreateChild();
          this.AssignChild(child, this.ItemsSource[index], index);
        }
      }
      // Placeholders are collected into a list first and removed afterwards, outside the
      // enumeration of the children collection.
      List<UIElement> lowCostChildren = new List<UIElement>();
      foreach (UIElement uiElement in this.PART_Grid.Children)
      {
        if (VirtualizingGrid.GetIsLowCost(uiElement))
          lowCostChildren.Add(uiElement);
      }
      foreach (UIElement uiElement in lowCostChildren)
        this.PART_Grid.Children.Remove(uiElement);
    }

    /// <summary>
    /// Bounds for the current viewport are computed only to decide where placeholders go, and are
    /// then restored. The fields therefore keep describing the range that real children were last
    /// built for, which the data-change handlers compare against.
    /// </summary>
    private void SpawnVisibleLowCostChildren()
    {
      int firstRenderedIndex = this._firstRenderedIndex;
      int lastRenderedIndex = this._lastRenderedIndex;
      this.UpdateVirtualizationBounds();
      Dictionary<int, UIElement> lowCostChildren = this.BuildIndexesToLowCostChildren();
      Dictionary<int, FrameworkElement> children = this.BuildIndexesToChildren();
      // A negative first index means the viewport lies past all items, so no placeholders are
      // needed.
      if (this._firstRenderedIndex >= 0)
      {
        for (int index = this._firstRenderedIndex; index <= this._lastRenderedIndex; ++index)
        {
          // Slots that already hold a real child or a placeholder are skipped, so repeated
          // intermediate events add nothing twice.
          if (!children.ContainsKey(index) && !lowCostChildren.ContainsKey(index))
            this.CreateAndAssignLowCostChild(index);
        }
      }
      this._firstRenderedIndex = firstRenderedIndex;
      this._lastRenderedIndex = lastRenderedIndex;
    }

    /// <summary>
    /// The map is rebuilt from each child's Grid.Column or Grid.Row on every call, and placeholders
    /// are skipped. Two real children at one index make Dictionary.Add throw ArgumentException.
    /// </summary>
    private Dictionary<int, FrameworkElement> BuildIndexesToChildren()
    {
      Dictionary<int, FrameworkElement> children = new Dictionary<int, FrameworkElement>();
      foreach (UIElement uiElement in this.PART_Grid.Children)
      {
        FrameworkElement frameworkElement = uiElement as FrameworkElement;
        if (frameworkElement != null && !VirtualizingGrid.GetIsLowCost(uiElement))
        {
          int key = this.Orientation == Orientation.Horizontal ? (int) frameworkElement.GetValue(Grid.ColumnProperty) : (int) frameworkElement.GetValue(Grid.RowProperty);
          children.Add(key, frameworkElement);
        }
      }
      return children;
    }

    /// <summary>
    /// Duplicate placeholder indices become VirtualizationSynchronizationException, which
    /// OnViewportChangedIntermediate handles with a full reset.
    /// </summary>
    private Dictionary<int, UIElement> BuildIndexesToLowCostChildren()
    {
      Dictionary<int, UIElement> lowCostChildren = new Dictionary<int, UIElement>();
      foreach (UIElement obj in this.PART_Grid.Children)
      {
        if (VirtualizingGrid.GetIsLowCost(obj))
        {
          int key = this.Orientation == Orientation.Horizontal ? (int) obj.GetValue(Grid.ColumnProperty) : (int) obj.GetValue(Grid.RowProperty);
          try
          {
            lowCostChildren.Add(key, obj);
          }
          catch (ArgumentException)
          {
            throw new VirtualizationSynchronizationException();
          }
        }
      }
      return lowCostChildren;
    }

    /// <summary>
    /// The i-th length goes to the i-th definition. NaN gives Auto, and any definition past the end
    /// of the list gets Star. A length is written only when it differs from the current one.
    /// Example: sizes [30, NaN] on four rows give 30, Auto, Star, Star.
    /// </summary>
    private void MapSizesOntoChildren()
    {
      // Nothing is mapped without a template and a source; the definitions are empty in that case
      // anyway after a reset.
      if (!this.CanSpawnChildren)
        return;
      int index = 0;
      if (this.Orientation == Orientation.Horizontal)
      {
        if (this.ItemSizes != null)
        {
          foreach (double size in this.ItemSizes)
          {
            if (index >= this.PART_Grid.ColumnDefinitions.Count)
              break;
            GridLength gridLength = double.IsNaN(size) ? VirtualizingGrid.GridLengthAuto : new GridLength(size);
            if (!gridLength.Equals((object) this.PART_Grid.ColumnDefinitions[index].Width))
              this.PART_Grid.ColumnDefinitions[index].Width = gridLength;
            ++index;
          }
        }
        while (index < this.PART_Grid.ColumnDefinitions.Count)
        {
          this.PART_Grid.ColumnDefinitions[index].Width = VirtualizingGrid.GridLengthStar;
          ++index;
        }
      }
      else
      {
        if (this.ItemSizes != null)
        {
          foreach (double size in this.ItemSizes)
          {
            if (index >= this.PART_Grid.RowDefinitions.Count)
              break;
            GridLength gridLength = double.IsNaN(size) ? VirtualizingGrid.GridLengthAuto : new GridLength(size);
            if (!gridLength.Equals((object) this.PART_Grid.RowDefinitions[index].Height))
              this.PART_Grid.RowDefinitions[index].Height = gridLength;
            ++index;
          }
        }
        while (index < this.PART_Grid.RowDefinitions.Count)
        {
          this.PART_Grid.RowDefinitions[index].Height = VirtualizingGrid.GridLengthStar;
          ++index;
        }
      }
    }

    /// <summary>
    /// Without virtualization the range covers every item. Otherwise sizes are added up to find the
    /// first item whose end passes Start, then the first whose end passes End. Both scans stop at
    /// the shorter of ItemsSource and ItemSizes.
    /// </summary>
    private void UpdateVirtualizationBounds()
    {
      if (!this.CanVirtualize || !this.CanSpawnChildren)
      {
        this._firstRenderedIndex = 0;
        this._lastRenderedIndex = this.ItemsSource == null ? -1 : this.ItemsSource.Count - 1;
      }
      else
      {
        double start = this.ViewportMonitor.Start;
        double end = this.ViewportMonitor.End;
        int index = 0;
        double offset = 0.0;
        // Example: sizes [10, 20, 30, 40] with Start 15 and End 45. The running sum reaches 30 at
        // index 1, which passes 15, so the first index is 1.
        for (; index < this.ItemsSource.Count && index < this.ItemSizes.Count; ++index)
        {
          offset += this.ItemSizes[index];
          if (offset > start)
            break;
        }
        // When the scan runs off the end without the sum passing Start, the viewport lies past all
        // items and both bounds become -1.
        if (index == this.ItemsSource.Count || index == this.ItemSizes.Count)
        {
          if (offset > start)
          {
            this._firstRenderedIndex = index - 1;
            this._lastRenderedIndex = this._firstRenderedIndex;
          }
          else
          {
            this._firstRenderedIndex = -1;
            this._lastRenderedIndex = -1;
          }
        }
        else
        {
          this._firstRenderedIndex = index;
          // The first item already reaches beyond End, so it is the only one visible.
          if (offset > end)
          {
            this._lastRenderedIndex = this._firstRenderedIndex;
          }
          else
          {
            // Continuing the example, index 2 raises the sum to 60, which passes 45, so the last
            // index is 2. Items 1 and 2 cover 10..60.
            ++index;
            while (index < this.ItemsSource.Count && index < this.ItemSizes.Count)
            {
              offset += this.ItemSizes[index];
              if (offset > end)
                break;
              ++index;
            }
            // If the lists end before End is passed, the last existing index is used.
            if (index == this.ItemsSource.Count || index == this.ItemSizes.Count)
              this._lastRenderedIndex = index - 1;
            else
              this._lastRenderedIndex = index;
          }
        }
      }
    }

    /// <summary>
    /// Handles left clicks on real children. _trackSelectedChange is cleared for the whole handler
    /// and set again at its end, so selection made by clicking never scrolls the viewport.
    /// </summary>
    private void ChildMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      FrameworkElement frameworkElement = sender as FrameworkElement;
      if (frameworkElement == null || frameworkElement.DataContext == null)
        return;
      this._trackSelectedChange = false;
      // For an instruction line, the click is marked handled when the line's parent rung is
      // already the selected rung, compared by entity Id.
      if (this.VirtualizedElementType == VirtualizableElement.InstructionLine)
      {
        InstructionLineViewModel dataContext = frameworkElement.DataContext as InstructionLineViewModel;
        if (dataContext != null)
        {
          RungController parentRung = dataContext.ParentRung;
          RungController selectedRungController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetSelectedRungController();
          if (parentRung != null && selectedRungController != null && parentRung.Entity.Id == selectedRungController.Entity.Id)
            e.Handled = true;
        }
      }
      // For rung visuals, the action depends on the selected POU controller being an
      // IlLadderController and the clicked element's DataContext being a RungController; otherwise
      // nothing is selected.
      if (this.VirtualizedElementType == VirtualizableElement.Generic)
      {
        IlLadderController ladderController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().SelectedPouController as IlLadderController;
        RungController dataContext = frameworkElement.DataContext as RungController;
        if (ladderController != null && dataContext != null)
        {
          // Modifiers are compared for equality, so Ctrl+Shift matches neither branch and falls
          // through to plain selection.
          if (Keyboard.Modifiers == ModifierKeys.Control)
          {
            ladderController.ToggleSelectionOnRung(dataContext);
          }
          else if (Keyboard.Modifiers == ModifierKeys.Shift)
          {
            // The currently selected rung is read before any change and serves as the anchor of
            // the range.
            RungController selectedRung = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetSelectedRungController();
            if (selectedRung != null)
            {
              // The range update is bracketed by two ProgramTreeShiftSelectionEvent publications,
              // the first with RemoveCollectionChanged true and the second with it false.
              PresenterHelper.Publish<ProgramTreeShiftSelectionEvent, ProgramTreeShiftSelectionEventArgs>(new ProgramTreeShiftSelectionEventArgs()
              {
                IsRungsCollection = true,
                RemoveCollectionChanged = true,
                IlLadderController = ladderController
              });
              // Anchor below the click: rungs from the anchor inclusive to the click exclusive
              // that are not yet selected are added in ascending order. Example: anchor 2 and
              // click 5 add 2, 3, 4.
              if (selectedRung.Entity.RungIndex < dataContext.Entity.RungIndex)
              {
                ObservableCollection<RungController> selectedRungs = ladderController.SelectedRungs;
                ObservableCollection<RungController> rungs = ladderController.Rungs;
                Func<RungController, bool> predicate = r =>
                {
                  if (r.Entity.RungIndex >= selectedRung.Entity.RungIndex && r.Entity.RungIndex < dataContext.Entity.RungIndex)
                    return !ladderController.SelectedRungs.Contains(r);
                  return false;
                };
                selectedRungs.AddRange(rungs.Where(predicate).OrderBy(r => r.Entity.RungIndex));
              }
              else
              {
                // Anchor at or above the click: rungs from the anchor inclusive down to just above
                // the click are added in descending order. Example: anchor 5 and click 2 add 5, 4,
                // 3.
                ObservableCollection<RungController> selectedRungs = ladderController.SelectedRungs;
                ObservableCollection<RungController> rungs = ladderController.Rungs;
                Func<RungController, bool> predicate = r =>
                {
                  if (r.Entity.RungIndex <= selectedRung.Entity.RungIndex && r.Entity.RungIndex > dataContext.Entity.RungIndex)
                    return !ladderController.SelectedRungs.Contains(r);
                  return false;
                };
                selectedRungs.AddRange(rungs.Where(predicate).OrderByDescending(r => r.Entity.RungIndex));
              }
              PresenterHelper.Publish<ProgramTreeShiftSelectionEvent, ProgramTreeShiftSelectionEventArgs>(new ProgramTreeShiftSelectionEventArgs()
              {
                IsRungsCollection = true,
                RemoveCollectionChanged = false,
                IlLadderController = ladderController
              });
            }
            // The clicked rung itself is selected last, through the controller, after the range
            // before it has been added (alone when no rung was selected).
            ladderController.SelectRung(dataContext, false, true);
          }
          else
          {
            // A plain click on the selected rung makes it the only one selected (setting it again keeps the others).
            if (this.SelectedItem == frameworkElement.DataContext)
              ladderController.SelectRung(dataContext, true, true);
            this.SelectedItem = frameworkElement.DataContext;
          }
        }
      }
      this._trackSelectedChange = true;
    }

    /// <summary>
    /// Runs on the tunnelling right-button event. Marking it handled when the element under the
    /// pointer belongs to a rung already in its POU controller's selection stops the event before
    /// handlers deeper in the tree.
    /// </summary>
    private void ChildPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
      if (originalSource == null)
        return;
      RungController dataContext = originalSource.DataContext as RungController;
      if (dataContext == null || !dataContext.PouController.SelectedRungs.Contains(dataContext))
        return;
      e.Handled = true;
    }

    public void BringIntoView(object item)
    {
      this.BringIntoView(item, 0.0);
    }

    /// <summary>
    /// Scrolls the monitor so the item's start, plus localOffset, becomes the viewport start. A
    /// null item throws. With no monitor, the item's visual asks its ScrollViewer to show it (one
    /// already shown, or under the pointer that clicks it, does not move the view).
    /// </summary>
    public void BringIntoView(object item, double localOffset)
    {
      if (item == null)
        throw new ArgumentNullException("item");
      if (this.ViewportMonitor == null)
      {
        FrameworkElement child = this.VisualChildren == null ? null : this.VisualChildren.FirstOrDefault(c => object.Equals(c.DataContext, item));
        if (child != null && !child.IsMouseOver)
          child.BringIntoView();
        return;
      }
      this.ViewportMonitor.SetStartOffset(this.GetVisualElementOffset(item) + localOffset);
    }

    /// <summary>
    /// The sizes of the items before the first item equal to this one, by object.Equals, are added
    /// up. Example: sizes [10, 20, 30] give 30 for the item at index 2. An item that is not found
    /// gives the sum of all sizes scanned.
    /// </summary>
    private double GetVisualElementOffset(object item)
    {
      double offset = 0.0;
      for (int sizeCount = this.ItemSizes == null ? 0 : this.ItemSizes.Count, index = 0; index < this.ItemsSource.Count && index < sizeCount; ++index)
      {
        if (object.Equals(this.ItemsSource[index], item))
          return offset;
        offset += this.ItemSizes[index];
      }
      return offset;
    }

    /// <summary>
    /// Lets callers turn off the automatic scrolling that follows a non-null SelectedItem change.
    /// </summary>
    public void TrackSelectedChange(bool track)
    {
      this._trackSelectedChange = track;
    }

    /// <summary>
    /// Returns each visible item with its visible start and end measured from that item's own
    /// start. Example: sizes [10, 20, 30, 40] with Start 15 and End 45 give item 1 at 5..20 and
    /// item 2 at 0..15.
    /// </summary>
    public IList<VisibleGridItem> GetVisibleItemParts()
    {
      List<VisibleGridItem> parts = new List<VisibleGridItem>();
      if (this.ViewportMonitor == null)
        return (IList<VisibleGridItem>) parts;
      this.UpdateVirtualizationBounds();
      double start = this.ViewportMonitor.Start;
      double end = this.ViewportMonitor.End;
      // An empty viewport returns no parts, even though the bounds were just recomputed.
      if (start == end)
        return (IList<VisibleGridItem>) parts;
      if (this._lastRenderedIndex < 0)
        return (IList<VisibleGridItem>) parts;
      double offset = 0.0;
      int index;
      // The offset becomes the start position of the first visible item.
      for (index = 0; index < this._firstRenderedIndex; ++index)
        offset += this.ItemSizes[index];
      // A single visible item is cut at both ends by the viewport.
      if (this._firstRenderedIndex == this._lastRenderedIndex)
      {
        parts.Add(new VisibleGridItem(this.ItemsSource[index], start - offset, end - offset));
      }
      else
      {
        parts.Add(new VisibleGridItem(this.ItemsSource[index], start - offset, this.ItemSizes[index]));
        offset += this.ItemSizes[index];
        ++index;
        // The items strictly between the first and last visible ones are fully visible, from 0 to
        // their full size.
        for (; index < this._lastRenderedIndex; ++index)
        {
          parts.Add(new VisibleGridItem(this.ItemsSource[index], 0.0, this.ItemSizes[index]));
          offset += this.ItemSizes[index];
        }
        parts.Add(new VisibleGridItem(this.ItemsSource[index], 0.0, end - offset));
      }
      return (IList<VisibleGridItem>) parts;
    }
  }
}
