/*
 * Dialog view for setting up a fast counter. It cancels the presenter's pending selection whenever
 * its owner window closes without the apply button. The constructor hooks the owner's Closing
 * event, and the DataContextChanged handler keeps the last HighSpeedCountersPresenter assigned. On
 * closing, that presenter's cancel command runs. The apply handler detaches from Closing before it
 * closes the owner, so a confirmed close keeps the selection.
 */
#region

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
   /// <summary>
   /// Interaction logic for HighSpeedCounterAssistant.xaml
   /// </summary>
   public partial class HighSpeedCounterAssistant : UserControl
   {
      /// <summary>
      /// Store the owner window of this view
      /// </summary>
      readonly Window _owner;

      /// <summary>
      /// The presenter of this view in order to check when the view is closed
      /// </summary>
      HighSpeedCountersPresenter _presenter;

      public HighSpeedCounterAssistant(Window owner)
      {
         InitializeComponent();
         DataContextChanged += HighSpeedCounterAssistantDataContextChanged;
         _owner = owner;
         // to intercept the close event on the view
         if (_owner != null)
         {
            // With a null owner, no handler is attached, so closing cannot trigger the cancel.
            _owner.Closing += OwnerClosing;
         }
      }

      /// <summary>
      /// On data context changed of this view
      /// </summary>
      /// <param name="sender">The view</param>
      /// <param name="e">Event parameters</param>
      void HighSpeedCounterAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
      {
         // store the presenter
         // to close all dpendent views if necessary ( more information see OwnerClosing method )
         var presenter = DataContext as HighSpeedCountersPresenter;
         // A DataContext that is null or of another type leaves the presenter stored earlier in
         // place.
         if (presenter != null)
         {
            _presenter = presenter;
         }
      }

      /// <summary>
      /// Triggered when the view is closed, allow to cancel the selected IO if needed 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      void OwnerClosing(object sender, CancelEventArgs e)
      {
         // With no presenter yet, no command, or a command that cannot run, the selection is left
         // as it is; the window still closes, since the event is never cancelled.
         if (_presenter != null &&
             _presenter.CancelSelectedCommand != null &&
             _presenter.CancelSelectedCommand.CanExecute(null))
         {
            _presenter.CancelSelectedCommand.Execute(null);
         }
      }

      /// <summary>
      /// Ok button handler.
      /// </summary>
      /// <param name="sender">Parameter not used.</param>
      /// <param name="e">Parameter not used.</param>
      private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
      {
         // Unsubscribing must come first, because Close raises Closing and would otherwise run the
         // cancel command on a confirmed dialog.
         _owner.Closing -= OwnerClosing;
         _owner.Close();
      }

      /// <summary>
      /// Cancel button handler: closes the owner, whose closing cancels the counter's edits (OwnerClosing).
      /// </summary>
      /// <param name="sender">Parameter not used.</param>
      /// <param name="e">Parameter not used.</param>
      private void ApplyCancelButtons_CancelButtonClick(object sender, RoutedEventArgs e)
      {
         _owner.Close();
      }
   }
}
