/*
 * Declares a registry of function block view factories, held as an array, from which one factory
 * can be looked up either by factory type or by function block element type.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public interface IFunctionBlockViewFactoryManager
    {
        #region Properties

        IFunctionBlockViewFactory[] Factories { get; }
        #endregion

        IFunctionBlockViewFactory GetFactory(Type factoryType);
        IFunctionBlockViewFactory GetFactory(ProgramElementTypes functionBlockType);
    }
}
