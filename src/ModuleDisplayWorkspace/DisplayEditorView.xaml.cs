/*
 * Hosts the display editor view. When the control's data context changes, it keeps a typed
 * reference to the presenter and passes the same context down to the inner element dec. The
 * ICommonView members sit in their own region.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorView : UserControl, ICommonView
    {
        private DisplayEditorPresenter _presenter;

        public DisplayEditorView()
        {
            InitializeComponent();

            // WPF user controls do not take keyboard focus by default; setting Focusable lets this
            // view receive it.
            Focusable = true;
            // The handler is subscribed after InitializeComponent, so dec is already connected
            // when the first context change arrives. Later context swaps also update the presenter
            // reference.
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as cast yields null when the context is not a DisplayEditorPresenter, so
            // _presenter can be null after this runs.
            _presenter = DataContext as DisplayEditorPresenter;
            // The whole DataContext object is forwarded, not the cast result, so dec receives it
            // even when the cast failed.
            if (dec != null)
            {
                dec.DataContext = DataContext;
            }
        }

        #region ICommonView Members

        public void Display(string message, string title, UserNotification.InformationLevel level)
        {
            throw new NotImplementedException();
        }
        public UserNotification.QuestionResponses Ask(string message, string title, UserNotification.InformationLevel level, UserNotification.QuestionResponses possibleResponses)
        {
            throw new NotImplementedException();
        }
        public void ShowReportMessages(IEnumerable<UserNotification.ReportMessage> messages, string reportName, bool allowSave = false)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
