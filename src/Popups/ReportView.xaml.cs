/*
 * Shows a list of ReportMessage entries inside a PopupWindows host and lets the user close,
 * continue, cancel or save them. DataContext is the control itself, so the XAML binds straight to
 * its dependency properties and lazily created commands. Continue and Cancel store true or false
 * in Response and then close the popup; Close leaves Response unchanged. Save asks for a text file
 * path, writes each message with its localized level name, opens the file through the shell, and
 * then closes the popup whether or not anything was written.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Writers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class ReportView : System.Windows.Controls.UserControl
    {

        #region dependency properties

        public static readonly DependencyProperty AllowCloseProperty =
            DependencyProperty.Register("AllowClose", typeof(bool), typeof(ReportView), new PropertyMetadata(true));


        /// <summary>
        /// Defaults to true and serves as SaveCommand's can-execute condition, so setting it to
        /// false disables saving.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily")]
        [SuppressMessage("Smart Code Engine", "UseObjectInitializerRuleId",Justification = "Review needed")]
        public static readonly DependencyProperty AllowSaveProperty =
            DependencyProperty.Register("AllowSave", typeof(bool), typeof(ReportView), new PropertyMetadata(true));

        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily")]
        [SuppressMessage("Smart Code Engine", "UseObjectInitializerRuleId", Justification = "Review needed")]
        public static readonly DependencyProperty AskConfirmationProperty =
            DependencyProperty.Register("AskConfirmation", typeof(bool), typeof(ReportView), new PropertyMetadata(false));

        /// <summary>
        /// Registered without metadata, so its value is null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty MessagesProperty =
            DependencyProperty.Register("Messages", typeof(IEnumerable<ReportMessage>), typeof(ReportView));

        #endregion

        #region private fields
        private readonly PopupWindows _popup;
        /// <summary>
        /// Stays false unless ContinueCommand runs; CancelCommand sets it back to false.
        /// </summary>
        private bool _response;
        private ICommand _closeCommand;
        private ICommand _saveCommand;
        private ICommand _continueCommand;
        private ICommand _cancelCommand;
        #endregion

        #region getter and setter

        /// <summary>
        /// Open the report view and waits until it is close.
        /// If the user click on the continue button it return true.
        /// If he click on cancel button or close the windows it return false.
        /// </summary>
        public bool Response
        {
            get { return _response; }
        }

        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode")]
        public bool AllowClose
        {
            get { return (bool)GetValue(AllowCloseProperty); }
            set { SetValue(AllowCloseProperty, value); }
        }

        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode")]
        public bool AllowSave
        {
            get { return (bool)GetValue(AllowSaveProperty); }
            set { SetValue(AllowSaveProperty, value); }
        }

        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode")]
        public bool AskConfirmation
        {
            get { return (bool)GetValue(AskConfirmationProperty); }
            set { SetValue(AskConfirmationProperty, value); }
        }


        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode")]
        public IEnumerable<ReportMessage> Messages
        {
            get { return (IEnumerable<ReportMessage>)GetValue(MessagesProperty); }
            set { SetValue(MessagesProperty, value); } 
        }
        #endregion

        #region constructor

        public ReportView(PopupWindows popup)
        {
            _popup = popup;
            InitializeComponent();
            // For the moment we don't need to use view model, need to do it when popup manager handles it.
            DataContext = this;
        }
        #endregion

        #region commands

        public ICommand CloseCommand
        {
            get
            {
                // Each command is created on first read and cached in its field, so every binding
                // gets the same instance.
                return _closeCommand ?? (_closeCommand =
                    new RelayCommand(CloseCommandExecute, CloseCommandCanExecute));
            }
        }
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand =
                    new RelayCommand(Save, () => AllowSave));
            }
        }
        public ICommand ContinueCommand
        {
            get
            {
                return _continueCommand ?? (_continueCommand =
                    new RelayCommand(() => {_response = true; CloseCommandExecute();}));
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand =
                    new RelayCommand(() => { _response = false; CloseCommandExecute(); }));
            }
        }
        #endregion

        #region Command Execution

        /// <summary>
        /// When the view was built with a null popup, closing does nothing.
        /// </summary>
        private void CloseCommandExecute()
        {
            if (_popup != null)
             _popup.Close();
        }

        private static bool CloseCommandCanExecute()
        {
            return true;
        }

        private void Save()
        {
            // With no messages the file dialog is skipped and the popup simply closes.
            if (Messages.Any())
            {
                var pathFile = GetPathFileToSave();


                // A cancelled dialog yields null, so nothing is written or opened; the popup is
                // still closed further down.
                if(!string.IsNullOrEmpty(pathFile) && FileHelper.IsValidFilePath(pathFile))
                {
                // The using block closes the writer before the file is opened, so the program
                // opening it sees the complete content.
                using (TxtFileWriter writer = new TxtFileWriter(pathFile, Encoding.UTF8, true))
                {
                    foreach (var message in Messages)
                    {
                        // Each entry is the localized level name, then " - " and the message text,
                        // then an extra empty line; a level outside these four cases writes no
                        // name, so its line starts with " - ".
                        switch (message.Level)
                        {
                            case DeviceMessageLevel.None:
                                writer.Write(LocalizationResources.None);
                                break;

                            case DeviceMessageLevel.Error:
                                writer.Write(LocalizationResources.Error);
                                break;

                            case DeviceMessageLevel.Warning:
                                writer.Write(LocalizationResources.Warning);
                                break;

                            case DeviceMessageLevel.Information:
                                writer.Write(LocalizationResources.Information);
                                break;
                        } 
                        writer.WriteLine(@" - " + message.Message);
                        writer.WriteLine();
                    }
                }
                // UseShellExecute makes the operating system open the saved file with the program
                // associated with its extension.
                Process.Start(new ProcessStartInfo(pathFile) { UseShellExecute = true });
                }
            }
            CloseCommandExecute();
        }


        /// <summary>
        /// This methods open a save file dialog to choose the path and the filename of the log file.
        /// </summary>
        /// <returns>the file path where to save the log file.</returns>
        private string GetPathFileToSave()
        {
            // CheckFileExists set to false lets the user type a new file name, while
            // CheckPathExists requires the chosen folder to exist already.
            SaveFileDialog fileDialog = new SaveFileDialog
                                            {
                                                CheckFileExists = false,
                                                CheckPathExists = true,
                                                Filter = LocalizationResources.FilterTxtFile + LocalizationResources.TxtExtensionFilter
                                            };
            DialogResult result = fileDialog.ShowDialog();
            // Returns focus to this control after the modal WinForms dialog has closed.
            this.Focus();
            if (result == DialogResult.OK)
            {
                return fileDialog.FileName;
            }
            return null;
        }

        #endregion

    }
}
