/*
 * Builds a property view for a function block by running three overridable steps in Initialize:
 * create the container, create one UI row per readable or writable parameter, then hand the rows
 * to the container. Subclasses override only the step they need, such as the order in which rows
 * are handed over. Each call to Initialize adds another container, and the report-mode flag is
 * fixed into the rows at that call.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using System.Windows.Controls;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class FunctionBlockPropertiesViewBase : StackPanel, IFunctionBlockView
    {
        private IFunctionBlock functionBlock;

        /// <summary>
        /// Private, so it runs only when chained from the public constructor, where it sets the
        /// side margins.
        /// </summary>
        private FunctionBlockPropertiesViewBase()
        {
            this.Margin = new Thickness(5, 0, 5, 0);
        }
        public FunctionBlockPropertiesViewBase(IFunctionBlock functionBlock) : this()
        {
            if (functionBlock == null)
            {
                throw new ArgumentNullException("functionBlock");
            }
            this.functionBlock = functionBlock;
        }

        protected virtual IFbParametersContainer CreateParametersContainer()
        {
            return new FbParametersContainerBase();
        }

        protected virtual List<IFbParameterUIElement> CreateParameterUIElements(bool reportMode = false)
        {
            List<IFbParameterUIElement> uiElements = new List<IFbParameterUIElement>();

            IFunctionBlockParameterElement runtimeFbElement;
            FbParameterUIElementBase fbParameterElement;
            foreach (IFunctionBlockElement fbElement in functionBlock.Parameters)
            {
                // The cast throws InvalidCastException if any element of Parameters is not a
                // parameter element. Parameters with an access right other than Read or Write get
                // no row.
                runtimeFbElement = (IFunctionBlockParameterElement)fbElement;
                if (runtimeFbElement.OfflineAccessRight == AccessRight.Read || runtimeFbElement.OfflineAccessRight == AccessRight.Write)
                {
                    fbParameterElement = new FbParameterUIElementBase();
                    // ReportMode is set before Initialize because the row reads it there to choose
                    // its binding.
                    fbParameterElement.ReportMode = reportMode;
                    fbParameterElement.Initialize(runtimeFbElement, functionBlock);
                    uiElements.Add(fbParameterElement);
                }
            }
            return uiElements;
        }

        protected virtual void FillParametersContainer(IFbParametersContainer container, List<IFbParameterUIElement> uiElements)
        {
            foreach (var element in uiElements)
            {
                container.AddParameter(element);
            }
        }

        #region IFunctionBlockView Members

        public FrameworkElement View
        {
            get { return this; }
        }

        public void Initialize(bool reportMode = false)
        {
            var container = CreateParametersContainer();
            var uiElements = CreateParameterUIElements(reportMode);
            FillParametersContainer(container, uiElements);
            this.Children.Add(container.UIElement);
        }

        #endregion
    }
}
