namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using CustomerSoftware.Pace.CSGridControl;
    using CustomerSoftware.Pace.ShellToolkit.Helpers;
    using Business.Controllers.ModuleProgramWorkspace;
    using Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
    using Debug;
    using Symbols;
    using CrossReferences;

    /// <summary>
    /// The view of the ModuleProgramDataProperties
    /// </summary>
    public partial class ModuleProgramDataProperties : UserControl, IProgramDataPropertiesView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleProgramDataProperties" /> class.
        /// </summary>
        public ModuleProgramDataProperties()
        {
            this.InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
        }

        /// <summary>
        /// Executes while datacontext change event called.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Check if a program workspace presenter has been set
            ProgramWorkspacePresenter programWorkspacePresenter = e.NewValue as ProgramWorkspacePresenter;
            if (programWorkspacePresenter != null)
            {
                programWorkspacePresenter.UpdateProgramDataPropertiesView(this);
            }
        }

        /// <summary>
        /// Show the selected item into the view.
        /// </summary>
        /// <param name="item">the item to bring.</param>
        public void BringItemIntoView(IDataConfigurationViewModel item)
        {
            var grid = TreeHelper.FindVisualChild<GridControl>(this);
            if (grid != null)
            {
                grid.BringItemIntoView(item);
                grid.SelectedItem = item;
            }
        }
    }
}
