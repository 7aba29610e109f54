namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

    /// <summary>
    /// Interaction logic for ProgramTabStatusIcon.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
    public partial class ProgramTabStatusIcon : UserControl
    {

        #region constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public ProgramTabStatusIcon()
        {
            this.InitializeComponent();
        }
        #endregion
        #region Events

        /// <summary>
        /// run when mouse left click when the security status is icon is raised
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">mouse button event args</param>
        private void OnIconStatusClick(object sender, MouseButtonEventArgs e)
        {
            var presenter = this.DataContext as MainPresenter;

            if (presenter != null)
            {
                presenter.AttachedView.NavigateToSoftwareErrorWindow();
            }
        }
        /// <summary>
        /// run when mouse left click when the is tracing icon is raised
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">mouse button event args</param>
        private void OnIsTracingClick(object sender, MouseButtonEventArgs e)
        {
            var presenter = this.DataContext as MainPresenter;

            if (presenter != null)
            {
                presenter.AttachedView.NavigateToTraceView();
            }
        }
        #endregion
    }
}
