/*
 * Lays out function block parameter rows in a single column of four auto-height rows: the IN
 * header in row 0, writable rows in row 1, the OUT header in row 2 and readable rows in row 3.
 * Each header is a bold label followed by a gray line, and AddParameter creates it only when
 * needed. A block with only inputs therefore shows no OUT header, and its empty rows take no
 * height. It fills the same container role as the two-column grid, but stacks each header above
 * its rows instead of beside them.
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
using System.Windows.Shapes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class FbParametersContainerBase2 : Grid, IFbParametersContainer
    {
        private StackPanel stkReadParamsPanel;

        private StackPanel stkReadWriteParamsPanel;

        public FbParametersContainerBase2()
        {
            // All four rows are sized by their content, and the fixed row indexes used below
            // depend on there being exactly these four.
            this.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto
            });
            this.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto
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
            
            // With no column set, each child sits in the grid's only column.
            Grid.SetRow(stkReadWriteParamsPanel, 1);
            this.Children.Add(stkReadWriteParamsPanel);

            stkReadParamsPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(5, 0, 0, 0)
            };
            
            Grid.SetRow(stkReadParamsPanel, 3);
            this.Children.Add(stkReadParamsPanel);
        }

        #region Private Methods

        /// <summary>
        /// Builds the header for one access kind and places it above its panel: Write goes to row 0
        /// with the IN label, and any other value goes to row 2 with OUT.
        /// </summary>
        private void CreateFbAccessTypePanel(AccessRight access)
        {
            // stack panel for FbInput or FbOutput and underline
            StackPanel panel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(5, 0, 0, 0)
            };

            // fb input or output textBlock
            TextBlock ioTextBlock = new TextBlock
            {
                Name = access == AccessRight.Write ? "txbFbInput" : "txbFbOutput",
                Text = access == AccessRight.Write ? "IN" : "OUT",
                FontWeight = FontWeights.Bold,
                FontSize = 10,
                FontStyle = FontStyles.Italic,
                Foreground = Brushes.DimGray,
            };
            panel.Children.Add(ioTextBlock);

            // underline
            Line underline = new Line
            {
                Stroke = Brushes.DimGray,
                StrokeThickness = 1.0,
                X2 = 100,
                Margin = new Thickness(10, 0, 0, 0),
                Stretch = Stretch.Fill,
                SnapsToDevicePixels = true,
            };
            panel.Children.Add(underline);

            Grid.SetRow(panel, access == AccessRight.Write ? 0 : 2);
            this.Children.Add(panel);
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

            // Only Write and Read rows are placed; any other access right is ignored. The header
            // lookup searches this grid's logical tree, which includes the label nested inside its
            // panel, so each header is built only once.
            if (fbParameterElement.FbParameter.OfflineAccessRight == AccessRight.Write)
            {
                if (LogicalTreeHelper.FindLogicalNode(this, "txbFbInput") == null)
                {
                    CreateFbAccessTypePanel(AccessRight.Write);
                }
                stkReadWriteParamsPanel.Children.Add(fbParameterElement.UIElement);
            }
            else if (fbParameterElement.FbParameter.OfflineAccessRight == AccessRight.Read)
            {
                if (LogicalTreeHelper.FindLogicalNode(this, "txbFbOutput") == null)
                {
                    CreateFbAccessTypePanel(AccessRight.Read);
                }
                stkReadParamsPanel.Children.Add(fbParameterElement.UIElement);
            }
        }

        #endregion
    }
}
