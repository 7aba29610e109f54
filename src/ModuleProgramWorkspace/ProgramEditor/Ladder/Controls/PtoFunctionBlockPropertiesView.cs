/*
 * Builds the property view for an IPtoFunctionBlock by putting the Axis row ahead of all other
 * rows, which keep the base order. The container still groups rows by access right, so Axis leads
 * only its own group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    internal class PtoFunctionBlockPropertiesView : FunctionBlockPropertiesViewBase
    {
        public PtoFunctionBlockPropertiesView(IPtoFunctionBlock ptoFunctionBlock) : base(ptoFunctionBlock)
        {
            if (ptoFunctionBlock == null)
            {
                throw new ArgumentNullException("ptoFunctionBlock");
            }
        }
        protected override void FillParametersContainer(IFbParametersContainer container, List<IFbParameterUIElement> uiElements)
        {
            // add the axis property
            var axisParameter = uiElements.Single(item => item.FbParameter.VisibleName == "Axis");
            container.AddParameter(axisParameter);

            // add the others parameters
            var fbParams = uiElements.Where(item => item.FbParameter.VisibleName != "Axis");
            foreach (var param in fbParams)
            {
                container.AddParameter(param);
            }
        }

        #region IFunctionBlockView Members

        public new System.Windows.FrameworkElement View
        {
            get
            {
                return this;
            }
        }

        #endregion
    }
}
