/*
 * Code-behind for the display error list. Picking an error message publishes a
 * SelectedPageChangeEvent through PresenterHelper, which carries the message's page and the owner
 * type that tells the editor where to go. A message with no owner type is sent to the display
 * root.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    /// <summary>
    /// Interaction logic for ErrorView.xaml.
    /// </summary>
    public partial class DisplayErrorView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayErrorView"/> class.
        /// </summary>
        public DisplayErrorView()
        {
            this.InitializeComponent();
            
        }

        /// <summary>
        /// Focus on a Item when double click in the Error List View
        /// </summary>
        /// <param name="sender">Object that send the Event</param>
        /// <param name="e">Event Arguments</param>
        public void TextBlock_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only a ListBox sender whose selected item is a DisplayMessage leads to an event
            // being published.
            if (sender != null && sender is ListBox)
            {
                //Click on ErrorList and change page and focus on the faulty page
                var displayMessage = (sender as ListBox).SelectedItem as DisplayMessage;
                if (displayMessage != null)
                {
                    var ownerType = displayMessage.OwnerType;
                    // An owner of None is replaced with SetupBasicDisplayRoot.
                    ownerType = ownerType == ApplicationOwnerType.None ? ApplicationOwnerType.SetupBasicDisplayRoot : ownerType;
                    // A page named "D#AlmV" always goes to SetupBasicDisplayAlarms, whatever owner
                    // the message carried.
                    ownerType = displayMessage.Page != null && displayMessage.Page.PageName == "D#AlmV" 
                        ? ApplicationOwnerType.SetupBasicDisplayAlarms
                        : ownerType;
                    var args = new SelectedPageChangeEventArgs(
                        displayMessage.Page,
                        ownerType);
                    // Subscribers to SelectedPageChangeEvent receive the page and the owner type
                    // worked out above.
                    PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(args);
                }
                
            }
        }
        
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only on the list named lb_error, and only when that list has items.
            if (sender!=null && sender is ListBox && (sender as ListBox).Name=="lb_error" &&(sender as ListBox).Items.Count>0)
            {
                if (!(((ListBox) sender).SelectedItem is DisplayMessage displayMessage))
                {
                    return;
                }
                // A message with no page, no parent and no page title gives nothing to navigate
                // to, so no event is sent.
                if (displayMessage.Page == null && displayMessage.Parent == null && string.IsNullOrEmpty(displayMessage.PageTitle))
                {
                    return;
                }
                var ownerType = displayMessage.OwnerType;
                // Applies the same None-to-root mapping as the focus handler, but without the
                // page-name check for alarms.
                ownerType = ownerType == ApplicationOwnerType.None ? ApplicationOwnerType.SetupBasicDisplayRoot : ownerType;
                var args = new SelectedPageChangeEventArgs(
                        displayMessage.Page,
                        ownerType);
                PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(args);
            }
        }

    }
}
