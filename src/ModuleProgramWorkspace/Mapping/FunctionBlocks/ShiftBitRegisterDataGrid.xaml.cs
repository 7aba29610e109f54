/*
 * Code-behind for a grid of shift bit registers. When the view unloads, it commits any open cell
 * edit. When a cell is right-clicked, it copies an address or symbol value into the workspace
 * presenter's search text. The constructor wires the unload handler and sets how editing starts.
 * The context-menu handler takes the presenter from the grid's DataContext and finds the clicked
 * cell by walking up the visual tree.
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
   /// Interaction logic for ShiftBitRegisterDataGrid.xaml
   /// </summary>
   public partial class ShiftBitRegisterDataGrid : DragableFromWorkspaceView
   {
      public ShiftBitRegisterDataGrid()
      {
         InitializeComponent();
         // Unloaded reuses the apply handler, so leaving the view tries to commit a pending cell
         // edit rather than leave it open.
         Unloaded += ApplyCancelButtons_ApplyButtonClick;
         var gridColumnResizeHelper = new GridColumnResizeHelper();
         gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<Int32> {3});
         // Editing starts only from the begin-edit command or from a click on the cell that is
         // already current, so a first click just makes a cell current.
         dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
      }

      private void OnContextMenuOpening(Object sender, ContextMenuEventArgs e)
      {
         var contextMenu = (FrameworkElement)sender;
         if ((contextMenu != null) && (contextMenu.ContextMenu != null))
         {
            // A WPF context menu does not inherit the grid's DataContext, so it is passed over
            // here for the menu's bindings to reach the presenter.
            contextMenu.ContextMenu.DataContext = dataGrid.DataContext;
            var presenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
            if (presenter != null)
            {
               // The right-click source is usually an element inside a cell, so the loop climbs
               // parents until it finds a DataCell or reaches the top, leaving null.
               DependencyObject depObj = (DependencyObject)e.OriginalSource;

               // iteratively traverse the visual tree
               while ((depObj != null) && !(depObj is DataCell))
               {
                  depObj = System.Windows.Media.VisualTreeHelper.GetParent(depObj);
               }

               if (depObj != null)
               {                  
                  DataCell depElementAsDataCell = depObj as DataCell;

                  // Only the address and symbol columns feed the search; right-clicking any other
                  // column opens the menu but leaves the search text as it was.
                  if (depElementAsDataCell.FieldName.Equals("BaseObject.Address") || depElementAsDataCell.FieldName.Equals("Symbol"))
                  {
                     presenter.SearchText = Convert.ToString(depElementAsDataCell.Content);
                  }
               }
            }
         }
      }

      /// <summary>
      /// If committing throws, the edit is cancelled instead, so the exception stays inside this
      /// handler and the pending change is discarded.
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
