/*
 * Turns a click on the Grafcet diagram into a new step. The click point is mapped to a grid row
 * and column, and the presenter's controller checks that editing is allowed and that the cell can
 * take a step. It then adds the step and makes it the only selected element.
 */
using System.Windows;
using Northwoods.GoXam;
using Northwoods.GoXam.Model;
using Northwoods.GoXam.Tool;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
    public class GrafcetClickCreatingTool : ClickCreatingTool
    {
        public GrafcetClickCreatingTool()
        {
            // A non-null prototype is supplied for the base tool; the InsertNode override below
            // never uses it.
            PrototypeData = new object();
        }

        public override void InsertNode(Point position)
        {
            // The tool must sit in a diagram whose DataContext is a GrafcetPresenter, or this cast
            // throws.
            var grfcetPresenter = (GrafcetPresenter) DataContext;


            int column = GrafcetHelper.GetGrafcetColumn(position);
            int row = GrafcetHelper.GetGrafcetRow(position);

            // If either check fails, the click does nothing.
            if (grfcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration &&
                grfcetPresenter.GrafcetController.CanAddStep(row,column))
            {
                GrafcetNodeStep newStep = grfcetPresenter.GrafcetController.AddStep(row, column);
                // Clearing first leaves the new step as the sole selection.
                Diagram.UnselectAll();
                Diagram.SelectElement(grfcetPresenter.GetViewModel(newStep));
            }
        }
    }
}
