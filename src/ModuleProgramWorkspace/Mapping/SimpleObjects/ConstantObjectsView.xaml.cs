/*
 * Code-behind for a memory-object grid whose visible value columns follow the memory type held by
 * the presenter. When the grid's data context becomes a ProgramWorkspacePresenter, the view
 * listens to property changes on its MemoryObjectRepresentation. Whenever MemoryType changes,
 * UpdateVisibleColumns runs again and auto-fits the last visible column. Other handlers copy a
 * right-clicked address or symbol into the presenter's search text and run the presenter's apply
 * command after a StringValue cell edit ends. A double-click in a text box selects one
 * underscore-separated segment.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Media;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using System.ComponentModel;
using Xceed.Wpf.DataGrid;
using CSToolkitViewModelBase = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.ViewModelBase;
using Input = System.Windows.Input;
using Controls = System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    /// <summary>
    ///   Interaction logic for ConstantObjectsView.xaml
    /// </summary>
    public partial class ConstantObjectsView : UserControl
    {
        private readonly GridColumnResizeHelper _gridColumnResizer;

        public ConstantObjectsView ()
        {
            InitializeComponent ();

            _gridColumnResizer = new GridColumnResizeHelper ();
            // The column at index 5 is passed to the helper as the one to size.
            // UpdateVisibleColumns later auto-fits whichever column is last visible.
            _gridColumnResizer.AjustColumnsSize ( dataGrid,
                                                  new System.Collections.Generic.List<int> {
                                                                                                5
                                                                                            }
                                                );

            // Column visibility depends on the presenter, so it is recomputed each time the grid's
            // data context changes.
            dataGrid.DataContextChanged += OnDataContextChanged;
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        private void OnDataContextChanged ( object sender,
                                            DependencyPropertyChangedEventArgs args
                                          )
        {
            var oldValue = args.OldValue as ProgramWorkspacePresenter;
            var newValue = args.NewValue as ProgramWorkspacePresenter;

            // Detaching from the old presenter's representation stops its MemoryType changes from
            // reaching this view after the view has moved to a new presenter.
            if ( oldValue != null )
            {
                oldValue.MemoryObjectRepresentation.PropertyChanged -=
                    OnMemoryObjectRepresentationPropertyChanged;
            }
            if ( newValue != null )
            {
                newValue.MemoryObjectRepresentation.PropertyChanged +=
                    OnMemoryObjectRepresentationPropertyChanged;

                // The change event only reports later changes, so the columns are synced right
                // away to the new presenter's current memory type.
                UpdateVisibleColumns ( newValue.MemoryObjectRepresentation.MemoryType );
            }
        }

        private void OnMemoryObjectRepresentationPropertyChanged ( object sender,
                                                                   PropertyChangedEventArgs e
                                                                 )
        {
            var memoryObjectRepresentation = sender as Business.Controllers.ModuleProgramWorkspace.Mapping.MemoryObjectRepresentation;

            // Only MemoryType matters here; every other property change on the representation is
            // ignored.
            if ( memoryObjectRepresentation != null && e.PropertyName.Equals ( "MemoryType" ) )
            {
                UpdateVisibleColumns ( memoryObjectRepresentation.MemoryType );
            }
        }

        private void UpdateVisibleColumns (
            Business.Controllers.ModuleProgramWorkspace.Mapping.MemoryTypeEnum memoryTypeEnum )
        {
            // Each listed case sets all five value columns explicitly; for example, DWORD shows
            // only DecimalValue and HexaValue. A memory type not listed leaves visibility as it
            // was but still reaches the auto-fit below.
            switch ( memoryTypeEnum )
            {
                case Business.Controllers.ModuleProgramWorkspace.Mapping.MemoryTypeEnum.WORD:
                    dataGrid.Columns[ "DecimalValue" ].Visible = true;
                    dataGrid.Columns[ "BinaryValue" ].Visible = true;
                    dataGrid.Columns[ "HexaValue" ].Visible = true;
                    dataGrid.Columns[ "AsciiValue" ].Visible = true;
                    dataGrid.Columns[ "FloatValue" ].Visible = false;
                    break;
                case Business.Controllers.ModuleProgramWorkspace.Mapping.MemoryTypeEnum.DWORD:
                    dataGrid.Columns[ "DecimalValue" ].Visible = true;
                    dataGrid.Columns[ "BinaryValue" ].Visible = false;
                    dataGrid.Columns[ "HexaValue" ].Visible = true;
                    dataGrid.Columns[ "AsciiValue" ].Visible = false;
                    dataGrid.Columns[ "FloatValue" ].Visible = false;
                    break;
                case Business.Controllers.ModuleProgramWorkspace.Mapping.MemoryTypeEnum.REAL:
                    dataGrid.Columns[ "DecimalValue" ].Visible = false;
                    dataGrid.Columns[ "BinaryValue" ].Visible = false;
                    dataGrid.Columns[ "HexaValue" ].Visible = false;
                    dataGrid.Columns[ "AsciiValue" ].Visible = false;
                    dataGrid.Columns[ "FloatValue" ].Visible = true;
                    break;
            }

            // The index follows the grid's column order, so it depends both on what the switch
            // left visible and on any columns this method does not touch.
            var lastVisibleIndex = dataGrid.Columns.Where ( e => e.Visible ).Last ().Index;
            GridColumnResizeHelper.AutoFit ( dataGrid,
                                             new System.Collections.Generic.List<int> { lastVisibleIndex }
                                           );
        }

        private void OnContextMenuOpening ( object sender, ContextMenuEventArgs e )
        {
            var contentControl = (FrameworkElement)sender;
            if ( contentControl != null && contentControl.ContextMenu != null )
            {
                // A context menu does not sit in the grid's visual tree, so it is given the grid's
                // presenter as its data context for its own bindings.
                contentControl.ContextMenu.DataContext = dataGrid.DataContext;

                // if right clicked on an address or symbol textblock : copy it to searchtext
                var vm = dataGrid.DataContext as ProgramWorkspacePresenter;
                if ( vm != null )
                {
                    DependencyObject obj = (DependencyObject)e.OriginalSource;
                    // Climbs from the clicked element to its DataCell. A click outside any cell
                    // leaves obj null, and the search text is not touched.
                    while ( obj != null && !( obj is DataCell ) )
                        obj = VisualTreeHelper.GetParent ( obj );

                    if ( obj != null )
                    {
                        var dataCell = (DataCell)obj as DataCell;
                        // Only the address and symbol fields feed the search text; right-clicking
                        // other cells leaves it unchanged.
                        if ( dataCell.FieldName.Equals ( "BaseObject.Address" ) || dataCell.FieldName.Equals ( "Symbol" ) )
                            vm.SearchText = Convert.ToString ( dataCell.Content );
                    }
                }
            }
        }

        private void DataGridOnEditEnded ( object sender, RoutedEventArgs e )
        {
            if ( dataGrid.DataContext is ProgramWorkspacePresenter && e.OriginalSource is DataCell )
            {
                var cell = (DataCell)e.OriginalSource;

                // Only edits of StringValue are applied at once; ending an edit in any other
                // column returns without running the command.
                if ( cell.FieldName != "StringValue" )
                    return;

                var presenter = (ProgramWorkspacePresenter)dataGrid.DataContext;

                // The can-execute check guards the command, so ending an edit when nothing can be
                // applied does nothing.
                if ( presenter.ApplyMemoryEditionCommandCanExecute () )
                    presenter.ApplyMemoryEditionCommandExecute ();
            }
        }

        private void TextBox_MouseDoubleClick ( object sender, System.Windows.Input.MouseButtonEventArgs e )
        {
            var textBox = sender as TextBox;
            if ( textBox != null )
            {
                // The caret position after the double-click decides which segment is selected.
                var indexOfClickedChar = textBox.CaretIndex;

                if ( textBox.Text.Contains ( "_" ) )
                {
                    var keyValuePair = textBox.Text.Split ( '_' );
                    // With three or more segments, only the one under the caret is selected; with
                    // exactly two, the whole text is selected. Text without an underscore is left
                    // alone.
                    if ( keyValuePair.Length > 2 )
                    {
                        var start = 0;
                        foreach ( var cell in keyValuePair )
                        {
                            // Segment bounds are inclusive at both ends, so a caret sitting on an
                            // underscore picks the segment before it. Example: for the text a_bc_d
                            // with the caret at 3, a spans 0 to 1 and does not match, so start
                            // becomes 2. Then bc spans 2 to 4 and matches, so Select(2, 2)
                            // highlights bc.
                            if ( indexOfClickedChar >= start &&
                                 indexOfClickedChar <= ( start + cell.Length ) )
                            {
                                textBox.Select ( start, cell.Length );
                                break;
                            }
                            // Moves past the segment and its underscore separator.
                            start += cell.Length + 1;
                        }
                    }
                    else if ( keyValuePair.Length == 2 )
                    {
                        textBox.SelectAll ();
                    }
                }
            }
        }
    }
}
