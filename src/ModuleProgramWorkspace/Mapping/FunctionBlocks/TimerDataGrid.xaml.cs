/*
 * Code-behind for a grid of timers that commits an open edit on unload. On right-click, it copies
 * an address or symbol cell's value into the workspace search. The constructor sets up the unload
 * handler, the column-resize helper and the edit triggers. The context-menu handler shares the
 * grid's presenter with the menu and finds the clicked DataCell by walking up the visual tree.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Xceed.Wpf.DataGrid;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
   /// <summary>
   /// Interaction logic for TimerDataGrid.xaml
   /// </summary>
   public partial class TimerDataGrid : DragableFromWorkspaceView
   {
      public TimerDataGrid()
      {
         InitializeComponent();
         // Hooked to Unloaded, the apply handler tries to commit whatever cell is still being
         // edited when the view is removed.
         Unloaded += ApplyCancelButtons_ApplyButtonClick;
         var gridColumnResizeHelper = new GridColumnResizeHelper();
         gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<Int32> {7});
         // With these flags, editing begins only through the begin-edit command or a click on the
         // already-current cell.
         dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
      }

      private void OnContextMenuOpening(Object sender, ContextMenuEventArgs e)
      {
         var contextMenu = (FrameworkElement)sender;
         if ((contextMenu != null) && (contextMenu.ContextMenu != null))
         {
            // A context menu does not take the DataContext of the element it belongs to, so the
            // grid's presenter is set on it here before its bindings are evaluated.
            contextMenu.ContextMenu.DataContext = dataGrid.DataContext;
            var presenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
            if (presenter != null)
            {
               // The clicked element is normally a child inside a cell; climbing parents finds
               // that DataCell, or ends at null when the click was outside every cell.
               DependencyObject depObj = (DependencyObject)e.OriginalSource;

               // iteratively traverse the visual tree
               while ((depObj != null) && !(depObj is DataCell))
               {
                  depObj = System.Windows.Media.VisualTreeHelper.GetParent(depObj);
               }

               if (depObj != null)
               {                  
                  DataCell depElementAsDataCell = depObj as DataCell;

                  // Only the address and symbol fields are copied into SearchText; a right-click
                  // on any other timer column leaves the search unchanged.
                  if (depElementAsDataCell.FieldName.Equals("BaseObject.Address") || depElementAsDataCell.FieldName.Equals("Symbol"))
                  {
                     presenter.SearchText = Convert.ToString(depElementAsDataCell.Content);
                  }
               }
            }
         }
      }

      /// <summary>
      /// A failed EndEdit is caught and followed by CancelEdit, which discards the edit instead of
      /// letting the exception leave the handler.
      /// </summary>
      private void ApplyCancelButtons_ApplyButtonClick(Object sender, RoutedEventArgs e)
      {
         try
         {
            dataGrid.EndEdit();
         }
         catch
         {
            dataGrid.CancelEdit();
         }
      }
   }
}
