/*
 * Code-behind for a grid view that can be dragged from the workspace. The constructor sets column
 * sizing and edit triggers and hooks Unloaded. The context-menu handler hands the grid's presenter
 * to the menu and copies a right-clicked address or symbol into the presenter's search text. On
 * unload, any pending cell edit is committed, or cancelled if committing throws.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
	/// <summary>
    /// Interaction logic for MsgDataGrid.xaml
	/// </summary>
    public partial class MsgDataGrid : DragableFromWorkspaceView
	{
        /// <summary>
        /// Initialize an instance of <see cref="MsgDataGrid"/>
        /// </summary>
        public MsgDataGrid ()
        {
            InitializeComponent ();

            // Unloading commits an unfinished edit, so a typed but unconfirmed cell value is not
            // left in edit mode when the view goes away.
            Unloaded += ApplyCancelButtons_ApplyButtonClick;

            var gridHelper = new GridColumnResizeHelper ();
            gridHelper.AjustColumnsSize ( dataGrid, new System.Collections.Generic.List<int> { 3 } );

            // Editing starts only through the begin-edit command or by clicking the cell that is
            // already current, rather than on any click.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        private void OnContextMenuOpening ( object sender, ContextMenuEventArgs e )
        {
            var contentControl = (FrameworkElement)sender;
            if ( contentControl != null && contentControl.ContextMenu != null )
            {
                contentControl.ContextMenu.DataContext = dataGrid.DataContext;

                // if right clicked on an address or symbol textblock : copy it to searchtext
                var vm = (ProgramWorkspacePresenter)dataGrid.DataContext;
                if ( vm != null )
                {
                    DependencyObject obj = (DependencyObject)e.OriginalSource;
                    // Walks up from the clicked visual element to the enclosing DataCell. If the
                    // click was outside any cell, obj ends as null and nothing is copied.
                    while ( obj != null && !( obj is DataCell ) )
                        obj = VisualTreeHelper.GetParent ( obj );

                    if ( obj != null )
                    {
                        var dataCell = obj as DataCell;
                        if ( dataCell.FieldName.Equals ( "BaseObject.Address" ) || dataCell.FieldName.Equals ( "Symbol" ) )
                            vm.SearchText = Convert.ToString ( dataCell.Content );
                    }
                }
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick ( object sender, RoutedEventArgs e )
        {
            try
            {
                dataGrid.EndEdit ();
            }
            catch
            {
                // If committing throws, the edit is discarded instead, so no exception leaves the
                // Unloaded handler.
                dataGrid.CancelEdit ();
            }
        }
    }
}
