/*
 * Supplies property views for com function blocks to the program editor. GetMatch claims any
 * object implementing IComFunctionBlock, and both create methods build the same
 * ComFunctionBlockPropertiesView, differing only in the flag passed to Initialize.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor
{
    public class ComFunctionBlockViewFactory : IFunctionBlockViewFactory
    {
        /// <summary>
        /// This factory has no single element type, so reading this property throws
        /// NotSupportedException.
        /// </summary>
        public ProgramElementTypes FunctionBlockType
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Returns 1 for any object implementing IComFunctionBlock, and -1 otherwise, including for
        /// null, because the as cast then yields null.
        /// </summary>
        public int GetMatch(BasePlcObject baseObject)
        {
            IComFunctionBlock func = baseObject as IComFunctionBlock;
            if (func == null)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Creates a com function block properties view.
        /// </summary>
        /// <param name="functionBlock">The function block.</param>
        /// <returns>Returns the true properties view.</returns>
        public IFunctionBlockView CreatePropertiesView(IFunctionBlock functionBlock)
        {
            // The only difference from the report view below is the flag: this view is initialized
            // with false and the report view with true.
            ComFunctionBlockPropertiesView _functionBlockView = new ComFunctionBlockPropertiesView(functionBlock as IComFunctionBlock);
            _functionBlockView.Initialize(false);
            return _functionBlockView;
        }
        /// <summary>
        /// Creates a com function block report properties view.
        /// </summary>
        /// <param name="functionBlock">The function block.</param>
        /// <returns>Returns the true report properties view.</returns>
        public IFunctionBlockView CreateReportPropertiesView(IFunctionBlock functionBlock)
        {
            ComFunctionBlockPropertiesView _functionBlockView = new ComFunctionBlockPropertiesView(functionBlock as IComFunctionBlock);
            _functionBlockView.Initialize(true);
            return _functionBlockView;
        }

        public IFunctionBlockView CreateConfigurationView(IFunctionBlock functionBlock)
        {
            // These blocks have no configuration view, so calling this throws.
            throw new NotSupportedException();
        }
    }
}
