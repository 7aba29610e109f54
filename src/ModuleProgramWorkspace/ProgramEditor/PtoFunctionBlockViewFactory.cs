/*
 * Provides property views for PTO function blocks to code that picks a view factory by match
 * score. GetMatch gives 1 to objects implementing IPtoFunctionBlock and -1 to everything else.
 * Both property-view methods build a PtoFunctionBlockPropertiesView and differ only in the flag
 * passed to Initialize. The element-type property and the configuration view are not supported and
 * throw.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor
{
    public class PtoFunctionBlockViewFactory : IFunctionBlockViewFactory
    {
        #region IFunctionBlockViewFactory

        public ProgramElementTypes FunctionBlockType
        {
            // Reading this property throws NotSupportedException, so this factory can only be
            // selected through GetMatch.
            get { throw new NotSupportedException(); }
        }

        public int GetMatch(BasePlcObject baseObject)
        {
            IPtoFunctionBlock ptoFunctionBlock = baseObject as IPtoFunctionBlock;
            if (ptoFunctionBlock == null)
            {
                // A null baseObject also lands here, because the as cast yields null.
                return -1;
            }

            return 1;
        }

        public IFunctionBlockView CreatePropertiesView(IFunctionBlock functionBlock)
        {
            // If functionBlock does not implement IPtoFunctionBlock, the view is constructed with
            // null.
            PtoFunctionBlockPropertiesView functionBlockPropertiesView = new PtoFunctionBlockPropertiesView(functionBlock as IPtoFunctionBlock);
            functionBlockPropertiesView.Initialize(false);
            return functionBlockPropertiesView;
        }

        public IFunctionBlockView CreateReportPropertiesView(IFunctionBlock functionBlock)
        {
            PtoFunctionBlockPropertiesView functionBlockPropertiesView = new PtoFunctionBlockPropertiesView(functionBlock as IPtoFunctionBlock);
            // Passing true to Initialize is the only difference from CreatePropertiesView.
            functionBlockPropertiesView.Initialize(true);
            return functionBlockPropertiesView;
        }

        public IFunctionBlockView CreateConfigurationView(IFunctionBlock functionBlock)
        {
            // Callers must not request a configuration view for PTO blocks, because this call
            // throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
