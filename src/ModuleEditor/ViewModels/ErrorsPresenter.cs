/*
 * Adapts ErrorsController to IPresenterConfiguration; the view has no commands and no selection,
 * so all three members return null.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class ErrorsPresenter : ErrorsController, IPresenterConfiguration
    {
        public ErrorsPresenter(PlcViewModel plcViewModel) : base(plcViewModel)
        {
        }

        public ICommand ApplyAllCommand { get { return null; } }

        public ICommand CancelAllCommand { get { return null; } }

        public string GetSelectedAddress { get { return null; } }
    }
}
