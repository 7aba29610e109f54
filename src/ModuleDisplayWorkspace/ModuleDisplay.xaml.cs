/*
 * Code-behind for the display editor view. The constructor subscribes to the current project's
 * PropertyChanged event, creates a DisplayEditorPresenter when the project has a display
 * configuration, and binds several controls to the project's modem reference and management level.
 * The handler keeps _presenter in step with DisplayConfiguration: it creates the presenter, swaps
 * the general-parameters model, or disposes the presenter. The IDisplayEditorView members offer
 * save and open dialogs and a message box. Ask, ShowReportMessages and
 * ShowMultilingualSupportDisabledConfirmation throw NotSupportedException. Several members
 * dereference _presenter, so they depend on a display configuration being present.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
    using Microsoft.Practices.ServiceLocation;
    using ModuleDisplayEditor;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using Control = System.Windows.Controls.Control;
    using MessageBox = System.Windows.MessageBox;
    using Pace = JaldeMex.CustomerSoftware.Pace;
    using UserControl = System.Windows.Controls.UserControl;
    using WinForms = System.Windows.Forms;

    /// <summary>
    /// ModuleDisplay view code behind class
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "xaml control")]
    public partial class ModuleDisplay : UserControl, IDisplayEditorView
    {
        #region Private Fields

        /// <summary>
        /// Null while the project has no display configuration. CurrentDisplayViewType and
        /// GetExportDisplayPageFullName read it without a null check.
        /// </summary>
        private DisplayEditorPresenter _presenter;
        /// <summary>
        /// Read once in the constructor and filled again in DisplayHyperlink_Click if it was null
        /// there.
        /// </summary>
        private MainController _maincontroller;

        #endregion Private Fields

        #region Constructor

        public ModuleDisplay()
        {
            this.InitializeComponent();
            this.Focusable = true;
            // The handler is attached to the project object that is current at construction time.
            SoMachineBasicContext.Instance.CurrentProject.PropertyChanged += this.CurrentProject_PropertyChanged;

            if (SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration != null)
            {
                // AttachedView is set in the initializer, so the view is in place before
                // AlmostOnCurrentProjectChanged runs.
                _presenter = new DisplayEditorPresenter { AttachedView = this };
                _presenter.AlmostOnCurrentProjectChanged(SoMachineBasicContext.Instance.CurrentProject, null);
                this.DataContext = _presenter;
            }

            // A MultiBinding with a single child binding: the converter receives the modem
            // reference in its values array, and its result drives mg.IsEnabled.
            MultiBinding visibilityBinding = new MultiBinding
            {
                Bindings =
                {
                    new Binding
                    {
                        Source = SoMachineBasicContext.Instance,
                        Path = new PropertyPath("CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration.ModemReference"),
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                    },
                },
                Converter = new ModemNameOrIsConnectedToBoolConverter(),
                NotifyOnSourceUpdated = true
            };
            mg.SetBinding(UIElement.IsEnabledProperty, visibilityBinding);

            // set visibility of B_Unable 
            Binding binding = new Binding
            {
                Source = SoMachineBasicContext.Instance,
                Path = new PropertyPath("CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration.ModemReference"),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Converter = new ModemNameToHiddenVisibilityConverter(),
                Mode = BindingMode.TwoWay
            };
            // Shows or hides b_Unable according to the modem reference, through
            // ModemNameToHiddenVisibilityConverter.
            b_Unable.SetBinding(VisibilityProperty, binding);

            Binding binding2 = new Binding
            {
                Source = SoMachineBasicContext.Instance,
                Path = new PropertyPath("CurrentProject.ManagementLevel"),
                Converter = new MinimumManagementLevelToVisibilityConverter(),
                ConverterParameter = ManagementLevel.Level4,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // Level4 is passed as the converter parameter, so the link's visibility depends on how
            // the project's management level compares with Level4.
            sp_SL1ConfigLink.SetBinding(VisibilityProperty, binding2);

            Binding binding3 = new Binding
            {
                Source = SoMachineBasicContext.Instance,
                Path = new PropertyPath("CurrentProject.ManagementLevel"),
                Converter = new MinimumManagementLevelToTextConverter(),
                ConverterParameter = ManagementLevel.Level4,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // Uses the same Level4 parameter as sp_SL1ConfigLink, so the missing-title text and
            // the link follow the same management level.
            tb_TMH2GDBmissingTitle.SetBinding(TextBlock.TextProperty, binding3);
            // May be null at this point, which is why the click handler reads it again.
            _maincontroller = ConnectionPresenter.Instance.MainController;
        }

        #endregion Constructor

        #region Events handler

        private void CurrentProject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of DisplayConfiguration is handled; every other project property is
            // ignored.
            if (e.PropertyName == "DisplayConfiguration")
            {
                // The wait cursor covers the whole presenter rebuild and is cleared at the end of
                // this block.
                Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor = Cursors.Wait;

                if (SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration != null)
                {
                    // When the first configuration appears, the presenter is created here. It is
                    // only loaded when the application context allows program editing.
                    if (_presenter == null)
                    {
                        _presenter = new DisplayEditorPresenter { AttachedView = this };
                        if (ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext.CanEditProgram)
                        {
                            _presenter.AlmostOnCurrentProjectChanged(SoMachineBasicContext.Instance.CurrentProject, null);
                        }

                        // Clearing DataContext first makes bindings detach from any earlier
                        // context before the new presenter is attached.
                        this.DataContext = null;
                        this.DataContext = _presenter;
                    }
                    else
                    {
                        // An existing presenter is kept; only the general parameters get the new
                        // configuration as their model.
                        DisplayEditorPresenter.GeneralParameters.SetModel(SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration);
                    }
                }

                // This is a separate test run after the block above. When the configuration is
                // removed, the presenter is disposed and dropped, so a later configuration gets a
                // fresh presenter.
                if (SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration == null)
                {
                    if (_presenter != null)
                    {
                        _presenter.Dispose();
                    }

                    _presenter = null;
                }

                Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor = null;
            }
        }

        #endregion Events handler

        #region Public Methods

        private void DisplayHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Fills the cache in case the constructor found no main controller.
            _maincontroller = _maincontroller ?? ConnectionPresenter.Instance.MainController;
            _maincontroller.AttachedView.NavigateToConfigSerialLineWindow();
        }

        public string GetExportDisplayPageFullName()
        {
            // The selected page's name is the default file name, so _presenter and its
            // SelectedPage must be non-null.
            WinForms.SaveFileDialog saveFileDialog = new WinForms.SaveFileDialog
                {
                    CheckFileExists = false,
                    CheckPathExists = true,
                    FileName = _presenter.SelectedPage.PageName,
                    Filter = LocalizationResources.FilterDisplayPage + LocalizationResources.ExportDisplayPageExtensionFilter,
                };

            WinForms.DialogResult dialogResult = saveFileDialog.ShowDialog();
            // Gives focus back to this view after the modal dialog closes.
            this.Focus();

            // A path is returned only when the user confirms, the name is non-empty and its
            // directory part resolves; otherwise the method returns null.
            if (dialogResult == WinForms.DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                FileInfo file = new FileInfo(saveFileDialog.FileName);
                if (file != null && file.Directory != null)
                {
                    return saveFileDialog.FileName;
                }
            }

            return null;
        }

        public string GetImportDisplayPageFullName()
        {
            WinForms.OpenFileDialog openFileDialog = new WinForms.OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Multiselect = false,
                    Filter = LocalizationResources.FilterDisplayPage + LocalizationResources.ExportDisplayPageExtensionFilter,
                };

            WinForms.DialogResult dialogResult = openFileDialog.ShowDialog();
            this.Focus();
            // No empty-name check is needed here because CheckFileExists makes the dialog accept
            // only an existing file.
            if (dialogResult == WinForms.DialogResult.OK)
            {
                return openFileDialog.FileName;
            }

            return null;
        }

        #endregion Public Methods

        #region IDisplayView interface implementation

        /// <summary>
        /// Current selected display page view type
        /// </summary>
        public DisplayViewType CurrentDisplayViewType
        {
            get
            {
                return _presenter.CurrentDisplayViewType;
            }
        }

        /// <summary>
        /// Maps the level to an icon: Warning gives the warning icon, Error and AbortingError give
        /// the error icon, and any other level gives none. An empty string is passed as the third
        /// dialog argument.
        /// </summary>
        public void Display(string message, string title, InformationLevel level)
        {
            Pace.ShellToolkit.Controls.DialogBox.DialogIcon icon = Pace.ShellToolkit.Controls.DialogBox.DialogIcon.None;

            switch (level)
            {
                case InformationLevel.Warning:
                    icon = Pace.ShellToolkit.Controls.DialogBox.DialogIcon.Warning;
                    break;

                case InformationLevel.Error:
                case InformationLevel.AbortingError:
                    icon = Pace.ShellToolkit.Controls.DialogBox.DialogIcon.Error;
                    break;
            }

            Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox.ShowDialog(title, message, string.Empty, icon);
            this.Focus();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            // This view does not answer questions; any call ends in NotSupportedException.
            throw new NotSupportedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            throw new NotSupportedException();
        }

        public void ShowMultilingualSupportDisabledConfirmation()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
