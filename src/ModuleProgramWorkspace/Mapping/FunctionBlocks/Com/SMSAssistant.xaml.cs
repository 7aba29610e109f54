/*
 * Hosts the popup editor for an SMS block's messages, commands and phone numbers, shown in three
 * grids bound to a SendRecvSmsViewModel. When that view model arrives as the DataContext, it is
 * cached and handed the owner window through InitializePopup. Context menus on cell and header
 * text are pointed at the cached view model. Both the apply and cancel buttons end the grids'
 * pending edits.
 */
using System.Windows.Controls;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Com
{
    /// <summary>
    /// Interaction logic for SMSAssistant.xaml
    /// </summary>
    public partial class SMSAssistant : UserControl
    {
        /// <summary>
        /// Window passed in by the creator; it is used only when forwarded to the view model once a
        /// matching DataContext is set.
        /// </summary>
        private readonly Window _owner;
        private Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Com.SendRecvSmsViewModel _presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SMSAssistant"/> class.
        /// </summary>
        /// <param name="owner">The owner popup window.</param>
        public SMSAssistant(Window owner)
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnSmsAssistantAssistantDataContextChanged);
            _owner = owner;
        }

        private void OnSmsAssistantAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dc = this.DataContext as Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Com.SendRecvSmsViewModel;
            // A DataContext of any other type, or null, is ignored, and the previously cached view
            // model stays in place.
            if (dc != null)
            {
                _presenter = dc;
                _presenter.InitializePopup(_owner);
            }
        }

        /// <summary>
        /// Occurs when [context menu opening].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.ContextMenuEventArgs"/> instance containing the event data.</param>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var source = (FrameworkElement)sender;
            if (source != null && source.ContextMenu != null)
            {
                // The TextBlocks in the templates are bound to a cell value or a column title, so
                // the menu's DataContext is replaced with the cached view model so that its
                // bindings can reach it.
                source.ContextMenu.DataContext = _presenter;
            }
        }

        /// <summary>
        /// Called when [apply button click].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            EndEdit();
        }

        /// <summary>
        /// Called when [cancel button click].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            EndEdit();
        }

        /// <summary>
        /// Applies all edits.
        /// </summary>
        protected virtual void EndEdit()
        {
            // Skips everything if any of the three named grids is missing, so no grid is committed
            // unless all of them can be.
            if (DatagridMessages == null || DatagridCommands == null || DatagridPhoneNumbers == null)
                return;

            try
            {
                // Commits run in tab order; if Commands throws, Messages has already been
                // committed before all three grids receive CancelEdit.
                DatagridMessages.EndEdit();
                DatagridCommands.EndEdit();
                DatagridPhoneNumbers.EndEdit();
            }
            catch
            {
                DatagridMessages.CancelEdit();
                DatagridCommands.CancelEdit();
                DatagridPhoneNumbers.CancelEdit();
            }
        }
    }
}
