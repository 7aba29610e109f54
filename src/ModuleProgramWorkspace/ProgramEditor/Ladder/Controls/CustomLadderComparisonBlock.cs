/*
 * Lookless WPF control for a ladder comparison block, drawn entirely by its styled template.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    public class CustomLadderComparisonBlock : System.Windows.Controls.Control
    {
        #region Constructors

        /// <summary>
        /// Runs once per type and points the default style key at this class, so WPF applies this
        /// control's own theme style instead of the one for Control.
        /// </summary>
        static CustomLadderComparisonBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderComparisonBlock), new FrameworkPropertyMetadata(typeof(CustomLadderComparisonBlock)));
        }

        #endregion
    }
}
