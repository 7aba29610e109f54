/*
 * Code-behind for the property grid of a display item with a single event. It keeps the
 * DisplayEditorPresenter that arrives as DataContext. When the edit button is clicked, it opens
 * the event assistant with that presenter. The add-event type combo box starts on its first entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// Interaction logic for OnlyOneEventDisplayPropertiesGrid.xaml
    /// </summary>
    public partial class OnlyOneEventDisplayPropertiesGrid : UserControl, ICommonView
    {
        private DisplayEditorPresenter _presenter;
       
        public OnlyOneEventDisplayPropertiesGrid()
        {
            InitializeComponent();

            // The named combo box is checked for null before use, and selecting index 0 preselects
            // its first entry.
            if (cb_addEventType != null)
            {
                cb_addEventType.SelectedIndex = 0;
            } 
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of any other type leaves the earlier presenter in place. A click then
            // uses the last presenter seen, or null if none has arrived.
            if (e.Property.Name == "DataContext" && e.NewValue != e.OldValue && e.NewValue is DisplayEditorPresenter)
            {
                _presenter = (DisplayEditorPresenter)e.NewValue;
                
            }

            base.OnPropertyChanged(e);
        }

        private void OnEditEventClick(object sender, RoutedEventArgs e)
        {
            EventAssistant.Show(this._presenter);
        }

        #region ICommonView Members

        public void Display(string message, string title, InformationLevel level)
        {
            throw new NotImplementedException();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new NotImplementedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            throw new NotImplementedException();
        }

        #endregion


      
    }
}
