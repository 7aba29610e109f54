/*
 * Builds the property panel for a communication function block by reusing the base view and
 * changing only the order in which parameter rows are handed to the container. Link goes first,
 * then Id when the block has one, then Timeout, then every other row in the order the base
 * produced them. The container files each row by its access right, so this order holds within each
 * of its input and output groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class ComFunctionBlockPropertiesView : FunctionBlockPropertiesViewBase
    {
        public ComFunctionBlockPropertiesView(IComFunctionBlock comFunctionBlock)
            : base(comFunctionBlock)
        {
            if (comFunctionBlock == null)
            {
                throw new ArgumentNullException("comFunctionBlock");
            }
        }
        protected override void FillParametersContainer(IFbParametersContainer container, List<IFbParameterUIElement> uiElements)
        {
            // add the link property
            var linkProperty = uiElements.Single(item => item.FbParameter.VisibleName == "Link");
            container.AddParameter(linkProperty);
            // add the serial ID
            var serialIdProperty = uiElements.SingleOrDefault(item => item.FbParameter.VisibleName == "Id");
            if (serialIdProperty != null)
            {
                container.AddParameter(serialIdProperty);
            }
            // Add the timeout parameter
            var timeoutProperty = uiElements.Single(item => item.FbParameter.VisibleName == "Timeout");
            container.AddParameter(timeoutProperty);
            // add the others parameters
            var fbParams = uiElements.Where(item => item.FbParameter.VisibleName != "Link" 
                && item.FbParameter.VisibleName != "Id"
                && item.FbParameter.VisibleName != "Timeout");
            foreach (var param in fbParams)
            {
                container.AddParameter(param);
            }
        }

        public new System.Windows.FrameworkElement View
        {
            get
            {
                return this;
            }
        }
    }
}
