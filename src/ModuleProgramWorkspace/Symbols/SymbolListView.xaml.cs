using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using Xceed.Wpf.DataGrid;
using Application = System.Windows.Application;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Int32 = System.Int32;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// Interaction logic for SymbolListView.xaml
    /// </summary>
    public partial class SymbolListView : DragableFromWorkspaceView, ISymbolListView
    {
        #region Data Members

        /// <summary>
        /// Presenter of the view
        /// </summary>
        private readonly SymbolListPresenter _presenter;

        /// <summary>
        /// CSV Managing View holding filtering, number format options
        /// </summary>
        private PopupWindows _csvsymbols;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SymbolListView()
        {
            InitializeComponent();
            _presenter = new SymbolListPresenter { AttachedView = this };
            DataContext = _presenter;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        #endregion

        /// <summary>
        /// This method pops up a question mark to ask if we should apply all changes pending in the mapping view.
        /// </summary>
        public void AskApplyMappingChanges()
        {
            if (_presenter.ApplyAllCommand != null && _presenter.ApplyAllCommand.CanExecute(null))
            {
                // Get answer from user for symbols modification
                DialogButtonResult result = MessageDialogBox.ShowDialog(LocalizationResources.dlgRemarkTitle, LocalizationResources.dlgApplyMappingChanges, DialogIcon.Question, DialogButtons.YesNo);
                if(result  == DialogButtonResult.Yes)
                {
                    _presenter.ApplyAllCommand.Execute(null);
                }
                else
                {
                    if (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null))
                        _presenter.CancelAllCommand.Execute(null);
                }
            }
            else
            {
                if (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null))
                    _presenter.CancelAllCommand.Execute(null);

            }
            Focus();
        }

        /// <summary>
        /// Update the symbol list.
        /// </summary>
        public void UpdateSymbolsList()
        {
            _presenter.UpdateSymbolsList();
        }

        /// <summary>
        /// Show the import symbols dialog.
        /// </summary>
        public void ShowImportSymbols()
        {
            /// Close csv window if found
            CloseCsvView();

            // do not open button mapping if project is not opened.
            if (String.IsNullOrEmpty(SoMachineBasicContext.Instance.CurrentProject.FullName))
            {
                Display(LocalizationResources.CurrentProjectNotSavedCsv,
                        LocalizationResources.tltCurrentProjectNotSavedCsv,
                        InformationLevel.Debug);
                return;
            }

            _csvsymbols = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = LocalizationResources.importSymbolListHeader
            };
            new HelpSubscriptionHelper(_csvsymbols).SubscribeF1ToHelp();
            _csvsymbols.PopupContent = new ImportSymbolListView(_csvsymbols) { DataContext = _presenter };

            _csvsymbols.ShowDialog();
        }

        /// <summary>
        /// Show the export symbols dialog.
        /// </summary>
        public void ShowExportSymbols()
        {
            /// Close csv window if found
            CloseCsvView();

            _csvsymbols = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = LocalizationResources.exportSymbolListHeader
            };
            _csvsymbols.PopupContent = new ExportSymbolListView(_csvsymbols) { DataContext = _presenter };
            
            new HelpSubscriptionHelper(_csvsymbols).SubscribeF1ToHelp();
            _csvsymbols.ShowDialog();
        }

        /// <summary>
        /// Show the report symbols dialog.
        /// </summary>
        public void ShowReportSymbols(String file = "")
        {
            /// Close csv window if found
            CloseCsvView();
             
            _csvsymbols = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = String.Format(LocalizationResources.ReportHeader, file.Truncate(60, "...")),
            };
            _csvsymbols.PopupContent = new ReportView(_csvsymbols) { DataContext = _presenter };
            new HelpSubscriptionHelper(_csvsymbols).SubscribeF1ToHelp();
            _csvsymbols.ShowDialog();
        }

        /// <summary>
        /// Close the csv popup window.
        /// </summary>
        public void CloseCsvView()
        {
            if (_csvsymbols != null && _csvsymbols.IsVisible)
            {
                _csvsymbols.InputBindings.Clear();
                _csvsymbols.Close();
            }
        }

        /// <summary>
        /// Get the file path.
        /// </summary>
        public String GetFilePath()
        {
            // Filter file selected
            using (OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Filter = LocalizationResources.FilterCsvFile + LocalizationResources.CsvExtensionFilter
                })
            {
                DialogResult result = openFileDialog.ShowDialog();
                this.Focus();

                if (result == DialogResult.OK) // Test result.
                {
                    return openFileDialog.FileName;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the directory path.
        /// </summary>
        public String GetDirectoryPath()
        {
            // Filter file selected
            using (FolderBrowserDialog openFolderDialog = new FolderBrowserDialog
            {
                ShowNewFolderButton = true,
            })
            {
                DialogResult result = openFolderDialog.ShowDialog();
                this.Focus();
                
                if (result == DialogResult.OK) // Test result.
                {
                    return openFolderDialog.SelectedPath;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the file path where it must be saved.
        /// </summary>
        public String SaveToFilePath()
        {
            // Filter file selected
            using (SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                CheckFileExists = false,
                CheckPathExists = true,
                ValidateNames = true,
                AddExtension = true,
                DefaultExt = LocalizationResources.TxtExtensionFilter,
                Filter = LocalizationResources.FilterTxtFile + LocalizationResources.TxtExtensionFilter
            })
            {
                DialogResult result = saveFileDialog.ShowDialog();
                this.Focus();
                
                if (result == DialogResult.OK) // Test result.
                {
                    return saveFileDialog.FileName;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Set the grid to a specific item.
        /// </summary>
        /// <param name="item"></param>
        public void BringItemIntoView(IDataConfigurationViewModel item)
        {
            if (dataGrid != null)
            {
                dataGrid.BringItemIntoView(item);
                dataGrid.SelectedItem = item;
            }
        }

        #region Events

        /// <summary>
        /// Update the symbol list when the view becomes visible.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if(IsVisible)
            {
                _presenter.UpdateSymbolsList();
            }
        }

        /// <summary>
        /// Update the context menu with the appropriate data context.
        /// </summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var contextMenu = (FrameworkElement)sender;
            if(contextMenu != null && contextMenu.ContextMenu != null)
            {
                contextMenu.ContextMenu.DataContext = dataGrid.DataContext;

                SymbolListPresenter currentDataContext = (SymbolListPresenter)dataGrid.DataContext;

                if (currentDataContext != null)
                {
                    //It is important to get the parent since Source for the e event is the textbox 'container'
                    System.Windows.DependencyObject parent = (System.Windows.DependencyObject)e.OriginalSource;
                    while (parent != null && !(parent is DataCell))
                    {
                        parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
                    }

                    if (parent != null)
                    {
                        var dataCell = parent as DataCell;

                        // If we click the address or symbol column, we search for its content
                        if (dataCell.FieldName.Equals("BaseObject.Address") || dataCell.FieldName.Equals("Symbol"))
                        {
                            currentDataContext.SearchText  = Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keep the presenter's selected items in line with the grid selection.
        /// </summary>
        private void OnGridSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            foreach (var info in e.SelectionInfos)
            {
                foreach(SymbolListItemViewModel viewModel in info.AddedItems)
                {
                    _presenter.SelectedSymbolItemsViewModels.Add(viewModel);
                }

                foreach (SymbolListItemViewModel viewModel in info.RemovedItems)
                {
                    _presenter.SelectedSymbolItemsViewModels.Remove(viewModel);
                }
            }
        }

        /// <summary>
        /// If enter key is pressed when focus is custom symbol text boxes, the new custom symbol is added.
        /// </summary>
        private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return && _presenter.AddCustomSymbolCommand.CanExecute(null))
            {
                _presenter.AddCustomSymbolCommand.Execute(null);
            }
        }

        #endregion

        #region ICommonView implementation

        /// <summary>
        /// Show window.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="level"></param>
        public void Display(string message, string title, InformationLevel level)
        {
            DialogIcon icon = DialogIcon.None;
            switch (level)
            {
                case InformationLevel.Information:
                    icon = DialogIcon.Information;
                    break;
                case InformationLevel.Warning:
                case InformationLevel.Error:
                    icon = DialogIcon.Warning;
                    break;
                default:
                    break;
            }
            MessageDialogBox.ShowDialog(title, message, string.Empty, icon, DialogButtons.Close);
            this.Focus();
        }

        /// <summary>
        /// Ask a question to the client and get the client response.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="level"></param>
        /// <param name="possibleResponses"></param>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            string localizedTitle = LocalizationResources.ResourceManager.GetString(title);
            string localizedMessage = LocalizationResources.ResourceManager.GetString(message);

            DialogButtonResult result = MessageDialogBox.ShowDialog(localizedTitle, localizedMessage, string.Empty, DialogIcon.Question, possibleResponses == QuestionResponses.YesNoCancel ? DialogButtons.YesNoCancel : DialogButtons.YesNo);

            this.Focus();

            if (result == DialogButtonResult.Yes)
            {
                return QuestionResponses.Yes;
            }
            else if (result == DialogButtonResult.Cancel)
            {
                return QuestionResponses.Cancel;
            }

            return QuestionResponses.No;
        }

        /// <summary>
        /// Show the collection of report messages to the user
        /// </summary>
        /// <param name="messages">report message collection</param>
        /// <param name="reportName">Name of the report</param>
        /// <param name="allowSave"></param>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, String reportName, Boolean allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        #endregion

    }
}
