/*
 * Cluster widget view that adds nothing to the rectangle base. It takes a cluster view model and
 * uses the inherited rectangle drawing, handles and hit testing.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    public class DisplayClusterBaseView : DisplayRectangleBaseView
    {
        public DisplayClusterBaseView(DisplayGraphicsClusterViewModel viewModel, DisplayEditorPresenter presenter)
            : base(viewModel, presenter)
        {
        }
    }
}
