/*
 * Code-behind for the editor toolbar. Its only logic is the constructor, which builds the control
 * tree declared in the XAML by calling InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using System.Windows.Controls.Primitives;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorToolbar
    {
        public DisplayEditorToolbar()
        {
            this.InitializeComponent();
        }
    }
}
