/*
 * Shows a generated report in a DevExpress document viewer. The constructor asks ReportManager for
 * a full or BOM-only report, wraps it in a preview model and starts building the document. Each
 * time the report raises AfterPrint, a bookmark tree rooted at the project name is rebuilt, and
 * choosing a bookmark moves the preview to the matching document-map node or page. Resizing the
 * viewer sets the zoom: the first resize fits a page, and later resizes scale proportionally.
 * Commands export a PDF to a file picked in a save dialog or open the print dialog, and Dispose
 * detaches from the viewer and releases the preview model and the report.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.ReportTool;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Model;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using DragDropEffects = System.Windows.DragDropEffects;
using Point = System.Windows.Point;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
   /// <summary>
   /// Subscribes to the viewer's SizeChanged and the report's AfterPrint, so Dispose must be called
   /// to remove both handlers.
   /// </summary>
   public class ReportPreviewPresenter : ViewModelBase, IDisposable
   {
      #region Properties

      #region Public Properties

      /// <summary>
      /// Created on first access and reused afterwards; its availability comes from
      /// ExportPdfCanExecute.
      /// </summary>
      public ICommand ExportPdfCommand
      {
         get
         {
            return _exportPdfCommand
                   ?? (_exportPdfCommand = new RelayCommand(ExportPdfExecute, ExportPdfCanExecute));
         }
      }

      public ICommand PrintCommand
      {
         get { return _printCommand ?? (_printCommand = new RelayCommand(PrintExecute)); }
      }

      public bool IsBom { get { return _isBom; } }

      public XtraReportPreviewModel PreviewModel { get; set; }

      public double PreviewWidth { get; set; }

      public double PreviewHeight { get; set; }

      public SombReport Report { get; set; }

      public string ProjectName { get; set; }

      /// <summary>
      /// Always reports false, because the preview holds nothing to save.
      /// </summary>
      public bool IsDirty { get { return false; } }

      ///<summary>
      /// The help id on the preview (smb or bom mode)
      ///</summary>
      public string HelpId { get; set; }

      #endregion Public Properties

      #region Properties Regarding bookmarks

      public ObservableCollection<BookmarkItemViewModel> BookmarkNodes
      {
         get { return _bookmarkNodes; }
      }

      public BookmarkItemViewModel SelectedBookmarkNode
      {
         get { return _selectedBookmarkNode; }
         // The new node is stored first because GetSelectedNode reads it. A null node or a missing
         // document map returns early and leaves the preview where it is.
         set
         {
            //Is needed if thumbnail mode activated, as (e.g.) page two starts with the second image of page one and contains page footer and page header.
            _selectedBookmarkNode = value;
            if (null == _selectedBookmarkNode || null == PreviewModel.DocumentMapRootNode ||
                null == PreviewModel.DocumentMapRootNode.Nodes)
            {
               return;
            }

            DocumentMapTreeViewNode treeViewNode =
               GetSelectedNode(PreviewModel.DocumentMapRootNode.Nodes);
            if (null != treeViewNode)
            {
               PreviewModel.DocumentMapSelectedNode = treeViewNode;
            }
            else
            {
               // No matching map node was found, so the page is shown directly; the zero-based
               // PageIndex becomes the one-based page number, so index 2 shows page 3.
               PreviewModel.CurrentPageNumber = _selectedBookmarkNode.PageIndex + 1;
            }
         }
      }

      #endregion Properties Regarding bookmarks

      #endregion

      #region Methods

      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="ReportPreviewPresenter"/> class.
      /// </summary>
      /// <param name="docViewer"></param>
      /// <param name="bomOnly"></param>
      public ReportPreviewPresenter(DocumentViewer docViewer, bool bomOnly = false)
      {
         // Created first because RefreshBookMarkNodes and Dispose both rely on it being non-null.
         _bookmarkNodes = new ObservableCollection<BookmarkItemViewModel>();
         // Docking context help
         HelpId = bomOnly ? "ReportPreviewBom" : "ReportPreview";

         _isBom = bomOnly;

         ProjectName = SoMachineBasicContext.Instance.CurrentProject.Name;

         ReportRepository reportRepository = new ReportRepository();
         // bomOnly decides which report ReportManager builds from the repository.
         Report =
            ReportManager.Instance.CreateReport(
               reportRepository,
               bomOnly);
         Report.Bookmark = ProjectName;

         //Add event to update/refresh the bookmarks/toc view on print and on activate encoder
         Report.AfterPrint += ReportOnAfterPrint;

         //Create Preview Model based on SombReport ()
         _docViewer = docViewer;
         // Tags the viewer with the same help section id that HelpId holds.
         _docViewer.SetValue(HelpProperty.SectionIdProperty, bomOnly ? "ReportPreviewBom" : "ReportPreview");

         // Detached again in Dispose.
         _docViewer.SizeChanged += DocViewerOnSizeChanged;

         // The built-in document map is hidden. CreateDocument runs after the AfterPrint handler
         // is attached, so the bookmarks fill once the document has been built.
         SombReportPreviewModel previewModel = new SombReportPreviewModel(Report);
         previewModel.IsDocumentMapVisible = false;
         PreviewModel = previewModel;
         PreviewModel.Report.CreateDocument(true);
      }

      /// <summary>
      /// Sizing the preview
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="args"></param>
      private void DocViewerOnSizeChanged(object sender, SizeChangedEventArgs args)
      {
         double zoomFactor;

         // The first resize fits one page: the page size in hundredths of an inch is compared with
         // the viewer height for portrait or the width for landscape, as a percentage. For
         // example, page height 1169 and viewer height 900 give floor(76.99) = 76, then 74 after
         // the 2-point reduction.
         if (_firstZoom)
         {
            int pageWidth = Report.PageWidth;
            int pageHeight = Report.PageHeight;
            // Tenths of a millimetre become hundredths of an inch, so an A4 height of 2970 gives
            // 2970 / 25.4 * 10 = 1169.29, truncated to 1169. Pixel units are not handled and
            // throw.
            if (Report.ReportUnit == ReportUnit.TenthsOfAMillimeter)
            {
               //Get dimensions in hundredths of an inch
               pageWidth = (int)((pageWidth / 25.4) * 10);
               pageHeight = (int)((pageHeight / 25.4) * 10);
            }
            else if (Report.ReportUnit == ReportUnit.Pixels)
            {
               throw new InvalidOperationException();
            }

            if (!Report.Landscape)
            {
               zoomFactor = Math.Floor(args.NewSize.Height / pageHeight * 100);
            }
            else
            {
               zoomFactor = Math.Floor(args.NewSize.Width / pageWidth * 100);
            }

            // sometimes it is too big => -2 points
            zoomFactor -= 2;

            // Cleared only after a successful fit, so if the Pixels case throws, the next resize
            // tries the fit again.
            _firstZoom = false;
         }
         else
         {
            // depends on the orientation of the page and on the ratio size changed/rptPage
            if (!Report.Landscape)
            {
               // Later resizes scale the current zoom by the size ratio without rounding; for
               // example, zoom 74 with the height going from 900 to 1200 gives 74 * 1200 / 900 ≈
               // 98.7.
               zoomFactor = (args.NewSize.Height * PreviewModel.Zoom) / args.PreviousSize.Height;
            }
            else
            {
               zoomFactor = (args.NewSize.Width * PreviewModel.Zoom) / args.PreviousSize.Width;
            }
         }
         PreviewModel.SetZoom(zoomFactor);
      }

      /// <summary>
      /// Gets the selected node
      /// </summary>
      /// <param name="nodes">Root node</param>
      /// <returns>Selected node</returns>
      private DocumentMapTreeViewNode GetSelectedNode(IEnumerable<DocumentMapTreeViewNode> nodes)
      {
         // Searches depth-first for the node whose PageIndex and Indices equal the selected
         // bookmark's. Nodes starting on a later page are skipped together with their children. A
         // null result makes the setter fall back to the page number.
         foreach (DocumentMapTreeViewNode node in nodes.Where(n => n.PageIndex <= _selectedBookmarkNode.PageIndex))
         {
            if (node.Indices == _selectedBookmarkNode.Indices &&
                node.PageIndex == _selectedBookmarkNode.PageIndex)
            {
               return node;
            }

            if (node.Nodes.Count > 0)
            {
               DocumentMapTreeViewNode result = GetSelectedNode(node.Nodes);
               if (result != null)
               {
                  return result;
               }
            }
         }

         return null;
      }

      /// <summary>
      /// Refresh BookMarks
      /// Display the Main Part of the Bookmarks
      /// </summary>
      private void RefreshBookMarkNodes()
      {
         // Rebuilt from scratch each time: a single root named after the project, then a TOC entry
         // only when the document has bookmarks, then the document's own bookmark nodes as
         // children of that root.
         _bookmarkNodes.Clear();
         BookmarkItemViewModel node = new BookmarkItemViewModel(ProjectName, 0);
         if (PreviewModel.Report.PrintingSystemBase.Document.BookmarkNodes.Count > 0)
         {
            node.AddChild(new BookmarkItemViewModel(LocalizationResources.TOCTitle, 1));
         }

         node.AddChildren((PreviewModel.Report.PrintingSystemBase.Document.BookmarkNodes));
         _bookmarkNodes.Add(node);
      }

      /// <summary>
      /// Raised after report document should be built.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="eventArgs">An System.EventArgs that contains the event data.</param>
      private void ReportOnAfterPrint(object sender, EventArgs eventArgs)
      {
         // Runs after every document build, so the bookmark tree and the cursor are refreshed each
         // time the report is printed or regenerated.
         RefreshBookMarkNodes();
         SECursor.OverrideCursor = null;
      }

      /// <summary>
      /// The getter for the section Id attached property
      /// </summary>
      /// <param name="control"></param>
      /// <returns></returns>
      public static string GetSectionId(FrameworkElement control)
      {
         // Returns an empty string for any control whose DataContext is not a DocumentViewer.
         if (control.DataContext is DocumentViewer)
         {
            return HelpProperty.GetSectionForControl(control.DataContext);
         }

         return string.Empty;
      }

      #region RelayCommands

      /// <summary>
      /// Used to determine if it is possible to call ExportPdfCommand or not.
      /// </summary>
      /// <returns>report is not null and not being created and not being loaded</returns>
      private bool ExportPdfCanExecute()
      {
         // Evaluates to false while Report is null or while the preview is still creating or
         // loading the document.
         return !(null == Report
                  || PreviewModel.IsCreating
                  || PreviewModel.IsLoading);
      }

      /// <summary>
      /// Gets the ExportPdf RelayCommand
      /// </summary>
      private void ExportPdfExecute()
      {
         try
         {
            if (Report != null)
            {
               // The suggested file name is the project name without ".smbp" and with every
               // remaining dot removed, so "Line.v2.smbp" becomes "Linev2"; a null or empty name
               // gives an empty suggestion.
               string fileName = SoMachineBasicContext.Instance.CurrentProject.Name;
               fileName = string.IsNullOrEmpty(fileName) ? "" : fileName.Replace(".smbp", "");
               fileName = fileName.Replace(".", "");
               SaveFileDialog dlg = new SaveFileDialog
                                    {
                                       CheckFileExists = false,
                                       CheckPathExists = true,
                                       FileName = fileName,
                                       Filter = "pdf files (*.pdf)|*.pdf"
                                    };
               DialogResult result = dlg.ShowDialog();

               if (result == DialogResult.OK && !string.IsNullOrEmpty(dlg.FileName))
               {
                  FileInfo fileInfo =
                     new FileInfo(dlg.FileName);
                  // A missing target directory is created before any export is attempted.
                  if (fileInfo.Directory != null && !fileInfo.Directory.Exists)
                  {
                     fileInfo.Directory.Create();
                  }

                  // An existing file is overwritten only when FileHelper.IsWritable reports it
                  // writable; otherwise the cannot-save message appears and nothing is exported.
                  if (fileInfo.Exists)
                  {
                     bool isWritable = FileHelper.IsWritable(fileInfo.FullName);
                     if (isWritable)
                     {
                        Report.ExportToPdf(dlg.FileName);
                     }
                     else
                     {
                        MessageDialogBox.ShowDialog(LocalizationResources.ImpossibleSaveFileTitle,
                            LocalizationResources.ImpossibleSaveFileMessage);
                     }
                  }
                  else
                  {
                     Report.ExportToPdf(dlg.FileName);
                  }
               }
            }
         }
         catch (NullReferenceException) { }
         catch (Exception) //File cannot be saved (probably still open)
         {
            // Any other exception, from directory creation or from ExportToPdf, shows the same
            // cannot-save message, while a NullReferenceException is caught by the empty handler
            // above and ignored without a message.
            MessageDialogBox.ShowDialog(LocalizationResources.ImpossibleSaveFileTitle,
                LocalizationResources.ImpossibleSaveFileMessage);
         }
      }

      private void PrintExecute()
      {
         if (PreviewModel != null)
         {
            // Does nothing when PreviewModel is null, for example after Dispose.
            PreviewModel.PrintDialog();
         }
      }

      #endregion

      #endregion

      #region IDisposable Members

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      protected void Dispose(bool disposing)
      {
         // Cleanup runs only once, and later calls do nothing. The viewer handler is removed
         // first, then the preview model's report and printing system, then the presenter's own
         // Report.
         if (!_isDisposed && disposing)
         {
            _selectedBookmarkNode = null;

            _bookmarkNodes.Clear();
            _bookmarkNodes = null;

            _docViewer.SizeChanged -= DocViewerOnSizeChanged;
            _docViewer = null;

            PreviewModel.Report.PrintingSystemBase.Dispose();
            PreviewModel.Report.Dispose();
            PreviewModel.Report = null;
            PreviewModel.Dispose();
            PreviewModel = null;

            // AfterPrint is detached before disposal so a late event cannot call
            // RefreshBookMarkNodes on the bookmark list that was set to null above.
            Report.AfterPrint -= ReportOnAfterPrint;
            Report.PrintingSystem.Dispose();
            Report.Dispose();
            Report = null;

            _isDisposed = true;
         }
      }

      #endregion

      #endregion

      #region Fields

      private ICommand _exportPdfCommand;
      private ICommand _printCommand;

      private ObservableCollection<BookmarkItemViewModel> _bookmarkNodes;
      private BookmarkItemViewModel _selectedBookmarkNode;

      private DocumentViewer _docViewer;
      /// <summary>
      /// Stays true until the first resize has fitted the page, which selects the fitting branch in
      /// DocViewerOnSizeChanged.
      /// </summary>
      private bool _firstZoom = true;
      private readonly bool _isBom;
      private bool _isDisposed;

      #endregion
   }
}
