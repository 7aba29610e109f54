using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public interface IFunctionBlockViewFactory
    {
        ProgramElementTypes FunctionBlockType { get; }

        /// <summary>
        /// Gets the match.
        /// Returns a quality indicator telling how good is the match with the specified element
        /// The higher the number, the better the match
        /// </summary>
        /// <param name="baseObject">The element.</param>
        /// <returns></returns>
        int GetMatch(BasePlcObject baseObject);
        IFunctionBlockView CreatePropertiesView(IFunctionBlock functionBlock);
        IFunctionBlockView CreateReportPropertiesView(IFunctionBlock functionBlock);
        IFunctionBlockView CreateConfigurationView(IFunctionBlock functionBlock);
    }
}
