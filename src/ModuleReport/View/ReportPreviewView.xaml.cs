/*
 * Hosts the report preview. The constructor shows a wait cursor, builds a ReportPreviewPresenter
 * around the DocViewer control and sets the static AlreadyCreated flag. A click in the bookmark
 * tree is traced to the clicked TreeViewItem, and that item's BookmarkItemViewModel becomes the
 * presenter's selected bookmark node. Dispose releases the viewer's preview model and binding,
 * disposes the presenter if it is disposable, and clears AlreadyCreated under the shared Lock. It
 * then forces garbage collection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Printing;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    /// <summary>
    /// Interaction logic for ReportPreviewView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class ReportPreviewView : IDisposable
    {
        #region Private Fields

        private bool _disposed;

        /// <summary>
        /// Shared by all instances; Dispose(bool) holds it while resetting AlreadyCreated to false.
        /// </summary>
        public static object Lock = new object();
        #endregion

        #region public properties
        /// <summary>
        /// Set to true by the constructor and back to false by Dispose(bool); being static, one
        /// value covers every instance.
        /// </summary>
        public static bool AlreadyCreated { get; set; }
        #endregion
        #region Constructor

        public ReportPreviewView(bool bomOnly = false)
        {
            InitializeComponent();
            JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor
                = Cursors.Wait;
            // The presenter receives the DocViewer control that InitializeComponent creates, so
            // this line must come after that call; bomOnly is passed through unchanged.
            DataContext = new ReportPreviewPresenter(DocViewer, bomOnly);
            AlreadyCreated = true;
        }
        #endregion

        #region Dispose

        public void Dispose()
        {
            // Dispose of this object's resources.
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
            // Forces a full collection, waits for pending finalizers, then collects again so that
            // objects released by those finalizers are reclaimed too.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }


        protected virtual void Dispose(bool disposing)
        {
            // The _disposed flag makes every call after the first do nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Dispose of the document viewer model
                    if (DocViewer.Model is XtraReportPreviewModel)
                    {
                        (DocViewer.Model as XtraReportPreviewModel).Dispose();
                    }

                    // Removing the Model binding and the data context stops the viewer from
                    // holding the preview model or presenter before the field itself is dropped.
                    BindingOperations.ClearBinding(DocViewer, DevExpress.Xpf.Printing.DocumentViewer.ModelProperty);
                    DocViewer.DataContext = null;
                    DocViewer = null;
                }

                // Dispose of the view model
                if (DataContext is IDisposable)
                {
                    (DataContext as IDisposable).Dispose();
                    DataContext = null;
                }

                // unset AlreadyCreated property which ensure that only one instance of this class can be created
                lock (Lock)
                {
                    AlreadyCreated = false;
                }
                _disposed = true;
            }
        }


        #endregion

        /// <summary>
        /// Handles the tunnelling preview mouse-down, so it runs before the tree view reacts; only
        /// an item whose DataContext is a BookmarkItemViewModel changes the selected node.
        /// </summary>
        private void OnTreeViewPreviewMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            TreeViewItem treeViewItem = GetTreeViewItemClicked((FrameworkElement)mouseButtonEventArgs.OriginalSource, treeView);

            if (treeViewItem == null)
                return;
 
            BookmarkItemViewModel cat = treeViewItem.DataContext as BookmarkItemViewModel;
 
            if (cat != null)
            {
                if (this.DataContext != null && this.DataContext is ReportPreviewPresenter)
                {
                    (this.DataContext as ReportPreviewPresenter).SelectedBookmarkNode = cat;
                }
            }
        }
 
 
        /// <summary>
        /// Hit-tests the tree view at the clicked element's top-left corner, translated into tree
        /// view coordinates, then climbs the visual tree until it meets a TreeViewItem; a click on
        /// a header TextBlock ends at its enclosing item, while a hit outside any item climbs to
        /// the root and returns null.
        /// </summary>
        static TreeViewItem GetTreeViewItemClicked(UIElement sender, UIElement treeView)
        {
            Point point = sender.TranslatePoint(new Point(), treeView);
 
            DependencyObject treeViewitem = treeView.InputHitTest(point) as DependencyObject;

            while (treeViewitem != null && !(treeViewitem is TreeViewItem))
            {
                treeViewitem = VisualTreeHelper.GetParent(treeViewitem);
            }
 
            return treeViewitem as TreeViewItem;
        }
 
    }
}
