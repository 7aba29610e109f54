/*
 * Supplies the fallback view factory for function blocks. It accepts any IFunctionBlock at the
 * lowest non-negative match level and builds a FunctionBlockPropertiesViewBase for it. The
 * properties view and the report view are built the same way, differ only in the flag passed to
 * Initialize, and both come back already initialized. Configuration views and a fixed block type
 * are not offered here and throw NotSupportedException.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Factory class for creating the default properties view
    /// </summary>
    public class FunctionBlockViewFactoryBase : IFunctionBlockViewFactory
    {
        #region IFunctionBlockViewFactory implementation

        /// <summary>
        /// Returns the view match for a base object
        /// </summary>
        /// <param name="baseObject">Base object to find the view match for</param>
        /// <returns>Integer indicating the level of match</returns>
        /// <remarks>
        /// Return -1 if not matching, otherwise return a match level:
        /// The higher the number the higher the lever of preference for using this factory
        /// This level can be used by the FunctionBlockManager to retrieve the view factory with the highest priority
        /// </remarks>
        public int GetMatch(BasePlcObject baseObject)
        {
            // This base view factory can only create views for IFunctionBlocks otherwise its not a match
            if (baseObject as IFunctionBlock == null)
                return -1;

            // Any function block, whatever its concrete type, scores 0, the lowest accepting
            // level. A factory returning 1 for the same block would be preferred, and anything
            // that is not a function block was already rejected with -1 above.
            return 0;
        }

        /// <summary>
        /// Returns the function block type that this factory supports
        /// </summary>
        /// <value>ProgramElementTypes indicating the supported function block type</value>
        public ProgramElementTypes FunctionBlockType
        {
            // This factory is tied to no single ProgramElementTypes value, so reading the property
            // always throws.
            get { throw new System.NotSupportedException(); }
        }

        /// <summary>
        /// Creates the properties view for the supplied function block
        /// </summary>
        /// <param name="functionBlock">IFunctionBlock to create the view for</param>
        /// <returns>IfunctionBlockView instance</returns>
        public IFunctionBlockView CreatePropertiesView(IFunctionBlock functionBlock)
        {
            var view = new FunctionBlockPropertiesViewBase(functionBlock);
            // Initialize is called before returning, so callers receive a ready view; passing
            // false here is the only difference from CreateReportPropertiesView, which passes
            // true.
            view.Initialize(false);
            return view;
        }

        /// <summary>
        /// Create the report properties view
        /// </summary>
        /// <param name="functionBlock">IFunctionBlock to create the report view for</param>
        /// <returns>IFunctionBlockView instance</returns>
        public IFunctionBlockView CreateReportPropertiesView(IFunctionBlock functionBlock)
        {
            var view = new FunctionBlockPropertiesViewBase(functionBlock);
            // Same construction as CreatePropertiesView except that Initialize receives true; each
            // call builds a new view instance and nothing is cached.
            view.Initialize(true);
            return view;
        }

        /// <summary>
        /// Creates the configuration view for the supplied function block
        /// </summary>
        /// <param name="functionBlock">IFunctionBlock to create the view for</param>
        /// <returns>IfunctionBlockView instance</returns>
        public IFunctionBlockView CreateConfigurationView(IFunctionBlock functionBlock)
        {
            // No configuration view exists for the generic block, so every call throws.
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
