using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Controls
{
    /// <summary>
    /// A ladder rung drawn for the report: its ladder, its function blocks' properties and its footnotes.
    /// </summary>
    public partial class ReportLadderRungView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportLadderRungView"/> class.
        /// </summary>
        /// <param name="rung">The controller of the rung drawn.</param>
        /// <param name="footnotes">The footnotes printed under the rung, in their numbers' order.</param>
        public ReportLadderRungView(RungController rung, IEnumerable<string> footnotes)
        {
            this.InitializeComponent();
            this.DataContext = rung;
            this.functionBlocks.ItemsSource = rung.LadderElements.OfType<LadderFunctionBlockViewModel>().ToList();
            this.footnotes.ItemsSource = footnotes;
        }
    }
}
