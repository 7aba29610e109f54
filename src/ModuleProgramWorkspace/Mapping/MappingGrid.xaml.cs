namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Diagnostics.CodeAnalysis;
    using System;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;

    /// <summary>
    /// Interaction logic for MappingGrid.xaml.
    /// </summary>
    public partial class MappingGrid : UserControl
    {
        /// <summary>
        /// Assistant windows.
        /// </summary>
        private static PopupWindows _assistantWindows = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingGrid"/> class.
        /// </summary>
        public MappingGrid()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.OnLoaded);
        }

        /// <summary>
        /// Subscribe to the open assistant event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">evenement</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            PresenterHelper.Suscribe<ProgramDataOpenAssistantEvent, ProgramDataOpenAssistantEventArgs>(this.OnProgramDataOpenAssistant, Microsoft.Practices.Prism.Events.ThreadOption.UIThread);
        }

        /// <summary>
        /// /Manage return from Assistant window/
        /// </summary>
        /// <param name="sender">Sender windows</param>
        /// <param name="e">Window parameters</param>
        private void OnAssistantClosed(object sender, EventArgs e)
        {
            _assistantWindows.Closed -= this.OnAssistantClosed;
            _assistantWindows = null;
        }
    }
}
