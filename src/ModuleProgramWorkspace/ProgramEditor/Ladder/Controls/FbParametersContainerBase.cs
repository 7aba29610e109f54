/*
 * Lays out function block parameter rows in a two-by-two grid: writable (input) rows go in row 0
 * and readable (output) rows in row 1, both in the stretching right column, with a bold IN or OUT
 * label in the auto-sized left column. Both stacking panels are created up front, but each label
 * is created only when the first parameter of its kind arrives. A block with no outputs therefore
 * shows no OUT label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class FbParametersContainerBase : Grid, IFbParametersContainer
    {
        /// <summary>
        /// Holds the rows whose offline access right is Read, placed in grid row 1.
        /// </summary>
        private StackPanel stkReadParamsPanel;

        /// <summary>
        /// Holds the rows whose offline access right is Write, placed in grid row 0.
        /// </summary>
        private StackPanel stkReadWriteParamsPanel;

        public FbParametersContainerBase()
        {
            this.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = GridLength.Auto
            });

            this.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });

            this.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto
            });
            this.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto
            });


            stkReadWriteParamsPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(5, 0, 0, 0)
            };
            
            Grid.SetRow(stkReadWriteParamsPanel, 0);
            Grid.SetColumn(stkReadWriteParamsPanel, 1);
            this.Children.Add(stkReadWriteParamsPanel);

            // Its top margin of 5 equals the OUT label's top margin, keeping the label level with
            // the first output row. The margin alone still gives row 1 a height of 5 when no
            // output is ever added.
            stkReadParamsPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(5, 5, 0, 0)
            };
            
            Grid.SetRow(stkReadParamsPanel, 1);
            Grid.SetColumn(stkReadParamsPanel, 1);
            this.Children.Add(stkReadParamsPanel);
        }

        #region Private Methods

        /// <summary>
        /// Write maps to the input label and any other value to the output label. The Name set here
        /// is what AddParameter looks up to avoid creating a second label of the same kind.
        /// </summary>
        private void CreateFbAccessTypeTextBlock(AccessRight access)
        {
            // fb input or output textBlock
            TextBlock ioTextBlock = new TextBlock
            {
                Name = access == AccessRight.Write ? "txbFbInput" : "txbFbOutput",
                Text = access == AccessRight.Write ? "IN" : "OUT",
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left,
                FontWeight = FontWeights.Bold,
                FontSize = 10,
                FontStyle = FontStyles.Italic,
                Foreground = Brushes.DimGray,
                Margin = new Thickness(0, access == AccessRight.Write ? 0 : 5, 0, 0)
            };

            Grid.SetRow(ioTextBlock, access == AccessRight.Write ? 0 : 1);
            Grid.SetColumn(ioTextBlock, 0);
            this.Children.Add(ioTextBlock);
        }

        #endregion

        #region IFbParametersContainer Members

        public FrameworkElement UIElement
        {
            get { return this; }
        }

        /// <summary>
        /// Add a fb parameter.
        /// </summary>
        /// <param name="fbParameterElement"></param>
        public void AddParameter(IFbParameterUIElement fbParameterElement)
        {
            if (fbParameterElement == null)
            {
                throw new ArgumentNullException("fbParameterElement");
            }

            // Rows whose offline access right is neither Write nor Read are dropped without error.
            // FindLogicalNode searches this grid's logical tree by name, so each label is created
            // only once however many rows are added.
            if (fbParameterElement.FbParameter.OfflineAccessRight == AccessRight.Write)
            {
                if (LogicalTreeHelper.FindLogicalNode(this, "txbFbInput") == null)
                {
                    CreateFbAccessTypeTextBlock(AccessRight.Write);
                }
                stkReadWriteParamsPanel.Children.Add(fbParameterElement.UIElement);
            }
            else if (fbParameterElement.FbParameter.OfflineAccessRight == AccessRight.Read)
            {
                if (LogicalTreeHelper.FindLogicalNode(this, "txbFbOutput") == null)
                {
                    CreateFbAccessTypeTextBlock(AccessRight.Read);
                }
                stkReadParamsPanel.Children.Add(fbParameterElement.UIElement);
            }
        }

        #endregion
    }
}
