// Stand-in for DevExpress printing (DevExpress.Xpf.Printing.DocumentViewer, XAML namespace
// http://schemas.devexpress.com/winfx/2008/xaml/printing): shows the current page of its preview
// model, zoomed, under a bar that pages through the document.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/printing", "DevExpress.Xpf.Printing")]

namespace DevExpress.Xpf.Printing
{
    /// <summary>
    /// Shows a report's pages.
    /// </summary>
    public class DocumentViewer : ContentControl
    {
        /// <summary>The Model dependency property.</summary>
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            "Model", typeof(XtraReportPreviewModel), typeof(DocumentViewer), new PropertyMetadata(null, OnModelChanged));

        private readonly ScrollViewer _pageHost = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, Background = Brushes.Gray };
        private readonly StackPanel _bar = new StackPanel { Orientation = Orientation.Horizontal };

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentViewer"/> class.
        /// </summary>
        public DocumentViewer()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(this._bar, Dock.Top);
            panel.Children.Add(this._bar);
            panel.Children.Add(this._pageHost);
            this.Content = panel;
        }

        /// <summary>Gets or sets the preview model.</summary>
        public XtraReportPreviewModel Model
        {
            get { return (XtraReportPreviewModel)this.GetValue(ModelProperty); }
            set { this.SetValue(ModelProperty, value); }
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (DocumentViewer)d;
            var oldModel = e.OldValue as XtraReportPreviewModel;
            if (oldModel != null)
            {
                oldModel.PropertyChanged -= viewer.OnModelPropertyChanged;
            }

            // The bar holds only the first, previous, next and last page buttons and a "current /
            // count" page counter; the DevExpress viewer's own bar also offers printing, export
            // and zoom, which this stub leaves to the model's SetZoom and PrintDialog.
            viewer._bar.Children.Clear();
            var model = e.NewValue as XtraReportPreviewModel;
            if (model != null)
            {
                model.PropertyChanged += viewer.OnModelPropertyChanged;
                viewer._bar.Children.Add(new Button { Content = "|<", Command = model.FirstPageCommand });
                viewer._bar.Children.Add(new Button { Content = "<", Command = model.PreviousPageCommand });
                var number = new TextBlock { Margin = new Thickness(6, 2, 6, 2) };
                number.SetBinding(TextBlock.TextProperty, new MultiBinding
                {
                    StringFormat = "{0} / {1}",
                    Bindings = { new Binding("CurrentPageNumber") { Source = model }, new Binding("PageCount") { Source = model } }
                });
                viewer._bar.Children.Add(number);
                viewer._bar.Children.Add(new Button { Content = ">", Command = model.NextPageCommand });
                viewer._bar.Children.Add(new Button { Content = ">|", Command = model.LastPageCommand });
            }

            viewer.ShowPage();
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPageNumber" || e.PropertyName == "Zoom" || e.PropertyName == "PageCount")
            {
                this.ShowPage();
            }
        }

        private void ShowPage()
        {
            var model = this.Model;
            if (model == null || model.Report == null || model.PageCount == 0)
            {
                this._pageHost.Content = null;
                return;
            }

            var page = PageVisuals.Create(model.Report.PrintingSystem.Pages[model.CurrentPageNumber - 1]);
            page.Margin = new Thickness(10);
            page.LayoutTransform = new ScaleTransform(model.Zoom / 100, model.Zoom / 100);
            this._pageHost.Content = page;
        }
    }
}
