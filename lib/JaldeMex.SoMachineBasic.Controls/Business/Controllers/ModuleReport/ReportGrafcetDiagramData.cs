using System.Windows;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// The diagram of a Grafcet POU drawn for the report.
    /// </summary>
    public class ReportGrafcetDiagramData
    {
        /// <summary>Gets or sets the controller of the POU the diagram was drawn from.</summary>
        public object Controller { get; set; }

        /// <summary>Gets or sets the size of a cell of the diagram's grid.</summary>
        public Size CellSize { get; set; }

        /// <summary>Gets or sets the image of the diagram.</summary>
        public ImageSource ImageBuffer { get; set; }
    }
}
