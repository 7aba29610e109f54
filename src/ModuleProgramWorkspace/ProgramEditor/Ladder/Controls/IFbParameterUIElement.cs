/*
 * Declares a UI element for one function block parameter, with a report mode flag. Initialize
 * binds the element to its parameter, and an overload also takes the owning function block.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public interface IFbParameterUIElement
    {
        #region Properties
        IFunctionBlockParameterElement FbParameter { get; }
        FrameworkElement UIElement { get; }
        bool ReportMode { get; set; }
        #endregion Properties

        void Initialize(IFunctionBlockParameterElement fbParameter);
        void Initialize(IFunctionBlockParameterElement fbParameter, IFunctionBlock owningFb);
    }
}
