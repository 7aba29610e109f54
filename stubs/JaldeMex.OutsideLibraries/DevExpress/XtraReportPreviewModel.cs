// Stand-in for DevExpress printing (DevExpress.Xpf.Printing.XtraReportPreviewModel): the model of
// a report's preview: the current page, the zoom, the document map, paging commands and printing
// (the WPF print dialog, the pages drawn as they were given).
using System;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Printing
{
    /// <summary>
    /// The model of a report's preview.
    /// </summary>
    public class XtraReportPreviewModel : INotifyPropertyChanged, IDisposable
    {
        private XtraReport _report;
        private int _currentPageNumber = 1;
        private double _zoom = 100;
        private DocumentMapTreeViewNode _documentMapSelectedNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="XtraReportPreviewModel"/> class.
        /// </summary>
        public XtraReportPreviewModel(XtraReport report)
        {
            this.Report = report;
            this.FirstPageCommand = new PageCommand(() => this.CurrentPageNumber = 1, () => this.CurrentPageNumber > 1);
            this.PreviousPageCommand = new PageCommand(() => this.CurrentPageNumber--, () => this.CurrentPageNumber > 1);
            this.NextPageCommand = new PageCommand(() => this.CurrentPageNumber++, () => this.CurrentPageNumber < this.PageCount);
            this.LastPageCommand = new PageCommand(() => this.CurrentPageNumber = this.PageCount, () => this.CurrentPageNumber < this.PageCount);
        }

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Gets or sets the report shown.</summary>
        public XtraReport Report
        {
            get { return this._report; }
            set
            {
                if (this._report != null)
                {
                    this._report.AfterPrint -= this.OnDocumentCreated;
                }

                this._report = value;
                if (this._report != null)
                {
                    this._report.AfterPrint += this.OnDocumentCreated;
                }

                this.OnDocumentCreated(this, EventArgs.Empty);
            }
        }

        /// <summary>Gets or sets a value indicating whether the document map is shown.</summary>
        public bool IsDocumentMapVisible { get; set; }

        /// <summary>Gets a value indicating whether the document is being created.</summary>
        public bool IsCreating { get; private set; }

        /// <summary>Gets a value indicating whether the document is being loaded.</summary>
        public bool IsLoading { get; private set; }

        /// <summary>Gets the number of pages.</summary>
        public int PageCount
        {
            get { return this._report == null ? 0 : this._report.PrintingSystem.Pages.Count; }
        }

        /// <summary>Gets or sets the number of the page shown, from 1.</summary>
        public int CurrentPageNumber
        {
            get { return this._currentPageNumber; }
            set
            {
                int number = Math.Max(1, Math.Min(value, Math.Max(1, this.PageCount)));
                if (this._currentPageNumber != number)
                {
                    this._currentPageNumber = number;
                    this.Raise("CurrentPageNumber");
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>Gets the zoom, in percent.</summary>
        public double Zoom
        {
            get { return this._zoom; }
        }

        /// <summary>Gets the root of the document map: the report's bookmark over the document's bookmarks.</summary>
        public DocumentMapTreeViewNode DocumentMapRootNode
        {
            get
            {
                return this._report == null
                    ? null
                    : new DocumentMapTreeViewNode(this._report.Bookmark, 0, string.Empty, this._report.PrintingSystem.Document.BookmarkNodes);
            }
        }

        /// <summary>Gets or sets the selected node of the document map; selecting one shows its page.</summary>
        public DocumentMapTreeViewNode DocumentMapSelectedNode
        {
            get { return this._documentMapSelectedNode; }
            set
            {
                this._documentMapSelectedNode = value;
                if (value != null)
                {
                    this.CurrentPageNumber = value.PageIndex + 1;
                }

                this.Raise("DocumentMapSelectedNode");
            }
        }

        /// <summary>Gets the command that shows the first page.</summary>
        public ICommand FirstPageCommand { get; private set; }

        /// <summary>Gets the command that shows the previous page.</summary>
        public ICommand PreviousPageCommand { get; private set; }

        /// <summary>Gets the command that shows the next page.</summary>
        public ICommand NextPageCommand { get; private set; }

        /// <summary>Gets the command that shows the last page.</summary>
        public ICommand LastPageCommand { get; private set; }

        /// <summary>
        /// Sets the zoom, in percent (at least 1).
        /// </summary>
        public void SetZoom(double zoom)
        {
            this._zoom = Math.Max(1, zoom);
            this.Raise("Zoom");
        }

        /// <summary>
        /// Shows the print dialog and prints the pages.
        /// </summary>
        public void PrintDialog()
        {
            if (this._report == null)
            {
                return;
            }

            var dialog = new System.Windows.Controls.PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintDocument(new PagePaginator(this._report.PrintingSystem.Pages), this._report.Bookmark ?? string.Empty);
            }
        }

        /// <summary>Stops following the report.</summary>
        public void Dispose()
        {
            if (this._report != null)
            {
                this._report.AfterPrint -= this.OnDocumentCreated;
            }
        }

        private void OnDocumentCreated(object sender, EventArgs e)
        {
            this._currentPageNumber = 1;
            this.Raise("PageCount");
            this.Raise("CurrentPageNumber");
            this.Raise("DocumentMapRootNode");
        }

        private void Raise(string name)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        private sealed class PageCommand : ICommand
        {
            private readonly Action _execute;
            private readonly Func<bool> _canExecute;

            public PageCommand(Action execute, Func<bool> canExecute)
            {
                this._execute = execute;
                this._canExecute = canExecute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                return this._canExecute();
            }

            public void Execute(object parameter)
            {
                this._execute();
            }
        }
    }
}
