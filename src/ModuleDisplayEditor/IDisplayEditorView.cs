/*
 * Declares a display editor view that combines two base view contracts and adds one request to
 * show a confirmation when multilingual support is disabled.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    public interface IDisplayEditorView : IDisplayView, ICommonView
    {
        void ShowMultilingualSupportDisabledConfirmation();
    }
}
