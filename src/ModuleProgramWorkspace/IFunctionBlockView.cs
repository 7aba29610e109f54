/*
 * Declares a function block view that exposes its framework element and is initialized with a
 * report-mode flag.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public interface IFunctionBlockView
    {
        FrameworkElement View { get; }

        void Initialize(bool reportMode);
    }
}
