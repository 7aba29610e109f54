/*
 * Code-behind for a grid of step counters. It copies an address or symbol cell's value into the
 * workspace search when the cell is right-clicked. It also closes any open edit when the view
 * unloads. The constructor hooks Unloaded and sets the grid's edit triggers. The context-menu
 * handler reads the ProgramWorkspacePresenter from the grid's DataContext and climbs the visual
 * tree from the clicked element to its DataCell.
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
   /// Interaction logic for StepCounterDataGrid.xaml
   /// </summary>
   public partial class StepCounterDataGrid : DragableFromWorkspaceView
   {
      public StepCounterDataGrid()
      {
         InitializeComponent();
         // The apply handler also runs on Unloaded, so a half-finished edit is committed, or
         // dropped if committing fails, when the view goes away.
         Unloaded += ApplyCancelButtons_ApplyButtonClick;
         var gridColumnResizeHelper = new GridColumnResizeHelper();
         gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<Int32> {3});
         // A click on a cell that is not yet current only selects it; a second click, or the
         // begin-edit command, starts editing.
         dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
      }

      private void OnContextMenuOpening(Object sender, ContextMenuEventArgs e)
      {
         var contextMenu = (FrameworkElement)sender;
         if ((contextMenu != null) && (contextMenu.ContextMenu != null))
         {
            // The menu is shown outside the grid's visual tree and gets no inherited DataContext,
            // so its bindings get the presenter through this assignment.
            contextMenu.ContextMenu.DataContext = dataGrid.DataContext;
            var presenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
            if (presenter != null)
            {
               // The loop walks parent by parent from the clicked element; clicking outside any
               // cell ends with null and nothing is copied.
               DependencyObject depObj = (DependencyObject)e.OriginalSource;

               // iteratively traverse the visual tree
               while ((depObj != null) && !(depObj is DataCell))
               {
                  depObj = System.Windows.Media.VisualTreeHelper.GetParent(depObj);
               }

               if (depObj != null)
               {                  
                  DataCell depElementAsDataCell = depObj as DataCell;

                  // For example, a right-click on a symbol cell sets SearchText to that cell's
                  // content; other columns do not change the search.
                  if (depElementAsDataCell.FieldName.Equals("BaseObject.Address") || depElementAsDataCell.FieldName.Equals("Symbol"))
                  {
                     presenter.SearchText = Convert.ToString(depElementAsDataCell.Content);
                  }
               }
            }
         }
      }

      /// <summary>
      /// EndEdit commits the current edit; when it throws, CancelEdit discards the change so the
      /// exception goes no further.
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
