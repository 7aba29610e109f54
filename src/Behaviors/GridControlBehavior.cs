using System;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    /// <summary>
    /// Helper class which provides extended behaviors to GridControl.
    /// </summary>
    public class GridControlBehavior
    {
        /// <summary>
        /// The enter key active edition mode property
        /// </summary>
        public static readonly DependencyProperty EnterKeyActiveEditionModeProperty =
            DependencyProperty.RegisterAttached("EnterKeyActiveEditionMode", typeof(bool), typeof(GridControlBehavior), new UIPropertyMetadata(false, OnEnterKeyActiveEditionModePropertyChanged));

        /// <summary>
        /// Gets the enter key active edition mode property from the specified dependency object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static bool GetEnterKeyActiveEditionMode(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnterKeyActiveEditionModeProperty);
        }

        /// <summary>
        /// Sets the enter key active edition mode property on the specified dependency object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetEnterKeyActiveEditionMode(DependencyObject obj, bool value)
        {
            obj.SetValue(EnterKeyActiveEditionModeProperty, value);
        }

        /// <summary>
        /// Called when [enter key active edition mode property changed].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnEnterKeyActiveEditionModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var gridControl = d as GridControl;
            if (gridControl != null && e.NewValue is bool)
            {
                if ((bool)e.NewValue)
                {
                    gridControl.PreviewKeyDown += OnGridControlPreviewKeyDown;
                }
                else
                {
                    gridControl.PreviewKeyDown -= OnGridControlPreviewKeyDown;
                }
            }
        }

        /// <summary>
        /// Called when [grid control preview key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private static void OnGridControlPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var dataCell = e.OriginalSource as DataCell;
                if (dataCell != null)
                {
                    //  Select text block and active its edition mode if visible
                    var tbk = TreeHelper.FindVisualChildren<EditableTextBlock>(dataCell).FirstOrDefault(block => block.Visibility == Visibility.Visible);
                    if (tbk != null)
                    {
                        if (!tbk.EditionMode) { tbk.EditionMode = true; }
                    }
                    else
                    {
                        //	Select button if visible and enabled
                        var button = TreeHelper.FindVisualChildren<Button>(dataCell).FirstOrDefault(btn => btn.Visibility == Visibility.Visible && btn.IsEnabled);
                        if (button != null)
                        {
                            button.Focus();
                        }
                        else
                        {
                            //  If the button or text block not exists and the cell is not readonly, then activate edition, else do nothing
                            if (!dataCell.IsBeingEdited && !dataCell.ReadOnly && !dataCell.ParentColumn.ReadOnly && !dataCell.ParentRow.ReadOnly)
                                dataCell.Dispatcher.BeginInvoke((Action)dataCell.BeginEdit, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                        }
                    }
                }
            }
        }
    }
}
