/*
 * Hosts the report settings tree. The control creates its own ReportConfigurationPresenter as data
 * context and passes each tree selection to it, because the selected item of a WPF TreeView is
 * read-only and cannot be bound two-way. Disposing the control disposes that presenter, which ends
 * its event subscription.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    #region Using directives

    using System;
    using System.Windows;
    using ViewModels;
    #endregion

    /// <summary>
    /// Class ReportConfigurationView
    /// </summary>
    public partial class ReportConfigurationView : IDisposable
    {
        /// <summary>
        /// Boolean for disposal check
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportConfigurationView"/> class.
        /// </summary>
        public ReportConfigurationView()
        {
            this.InitializeComponent();
            this.DataContext = new ReportConfigurationPresenter();
        }

        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var item = (e.NewValue) as ReportTreeItemViewModel;
            // Values that are not tree item view models, such as null when the selection is
            // cleared, are ignored, so the presenter keeps its last section.
            if (item != null)
            {
                if (DataContext != null && DataContext is ReportConfigurationPresenter)
                {
                    (DataContext as ReportConfigurationPresenter).SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// this method will invoke internal dispose method for disposing managed objects
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// disposing managed objects
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing. The presenter is disposed once and
            // the data context is cleared, so the view no longer binds to it.
            if (!_disposed)
            {
                if (DataContext is IDisposable)
                {
                    ((IDisposable)DataContext).Dispose();
                    DataContext = null;
                }
                _disposed = true;
            }
        }    
    }
}
