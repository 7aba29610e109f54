using System;
using System.IO;
using System.Text.Json;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using Microsoft.Win32;
using CommonTexts = JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources;

namespace JaldeMex.Automation.SoMachineBasic.App
{
    /// <summary>
    /// The main window's Open and Save of the project file (Ctrl+O, Ctrl+S).
    /// </summary>
    public partial class MainWindow
    {
        private static readonly string ProjectFilter = LocalizationResources.FilterSMBProjects + "|*" + ProjectFile.Extension;

        /// <summary>
        /// Asks for a project file and opens it as the current project; the edits of the previous one can no longer be undone.
        /// </summary>
        private void OnOpenProject(object sender, ExecutedRoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = ProjectFilter, CheckFileExists = true };
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }

            try
            {
                ProjectFile.Open(dialog.FileName);
                UndoRedo.Clear();
            }
            catch (Exception exception) when (exception is IOException || exception is JsonException || exception is UnauthorizedAccessException || exception is NotSupportedException)
            {
                MessageDialogBox.ShowDialog(CommonTexts.warningMessageTitle, CommonTexts.dlgMsgAlreadyOpennedProject, DialogIcon.Warning, DialogButtons.OK);
            }
        }

        /// <summary>
        /// Saves the current project to its file, asking for one while it has none.
        /// </summary>
        private void OnSaveProject(object sender, ExecutedRoutedEventArgs e)
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            var path = project.FullName;
            if (string.IsNullOrEmpty(path))
            {
                var dialog = new SaveFileDialog { Filter = ProjectFilter, DefaultExt = ProjectFile.Extension, FileName = project.GlobalProperties.ProjectInformations.ProjectName ?? string.Empty };
                if (dialog.ShowDialog(this) != true)
                {
                    return;
                }

                path = dialog.FileName;
            }

            try
            {
                ProjectFile.Save(project, path);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                MessageDialogBox.ShowDialog(CommonTexts.ImpossibleSaveFileTitle, CommonTexts.ImpossibleSaveFileMessage, DialogIcon.Warning, DialogButtons.OK);
            }
        }
    }
}
