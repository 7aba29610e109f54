using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// A grid splitter that collapses the row (or column) after it and expands it again: the view
    /// below (or beside) the splitter is hidden by <see cref="DownCommand"/> and shown again, at the
    /// size it had, by <see cref="UpCommand"/>.
    /// </summary>
    public class CollapsableGridSplitter : GridSplitter
    {
        private GridLength _expandedLength = GridLength.Auto;
        private ICommand _upCommand;
        private ICommand _downCommand;

        public CollapsableGridSplitter()
        {
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
            this.MinHeight = 5;
            this.MinWidth = 5;
        }

        /// <summary>
        /// Gets the command that expands the row or column after the splitter; it can run while
        /// that row or column is collapsed.
        /// </summary>
        public ICommand UpCommand
        {
            get { return this._upCommand ?? (this._upCommand = new RelayCommand(() => this.SetCollapsed(false), () => this.IsCollapsed)); }
        }

        /// <summary>
        /// Gets the command that collapses the row or column after the splitter, keeping its size;
        /// it can run while that row or column is shown.
        /// </summary>
        public ICommand DownCommand
        {
            get { return this._downCommand ?? (this._downCommand = new RelayCommand(() => this.SetCollapsed(true), () => this.NextDefinition != null && !this.IsCollapsed)); }
        }

        /// <summary>
        /// Gets whether the row or column after the splitter is collapsed.
        /// </summary>
        public bool IsCollapsed
        {
            get
            {
                var definition = this.NextDefinition;
                return definition != null && GetLength(definition).IsAbsolute && GetLength(definition).Value == 0;
            }
        }

        /// <summary>
        /// The row after the splitter when it lies in a row of a grid of several rows, else the
        /// column after it.
        /// </summary>
        private DefinitionBase NextDefinition
        {
            get
            {
                var grid = this.Parent as Grid;
                if (grid == null)
                {
                    return null;
                }

                var row = Grid.GetRow(this) + 1;
                if (grid.RowDefinitions.Count > 1 && row < grid.RowDefinitions.Count)
                {
                    return grid.RowDefinitions[row];
                }

                var column = Grid.GetColumn(this) + 1;
                return column < grid.ColumnDefinitions.Count ? grid.ColumnDefinitions[column] : null;
            }
        }

        private static GridLength GetLength(DefinitionBase definition)
        {
            var row = definition as RowDefinition;
            return row != null ? row.Height : ((ColumnDefinition)definition).Width;
        }

        private void SetCollapsed(bool collapse)
        {
            var definition = this.NextDefinition;
            if (definition == null || collapse == this.IsCollapsed)
            {
                return;
            }

            GridLength length;
            if (collapse)
            {
                this._expandedLength = GetLength(definition);
                length = new GridLength(0);
            }
            else
            {
                length = this._expandedLength;
            }

            var row = definition as RowDefinition;
            if (row != null)
            {
                row.Height = length;
            }
            else
            {
                ((ColumnDefinition)definition).Width = length;
            }

            CommandManager.InvalidateRequerySuggested();
        }
    }
}
