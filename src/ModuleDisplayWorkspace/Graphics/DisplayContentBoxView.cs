/*
 * Renders a content box on the display editor canvas in one of three ways: a value graph drawn as
 * a background picture with value, unit, min and max labels laid over it; a library picture loaded
 * by name; or plain text. Draw first lets the base class render, then picks a branch from the view
 * model's content and returns after it, so at most one branch draws. All text goes through
 * CreateFormattedText, which swaps a user label key for its translation in the selected language
 * before building the text. The two graph pictures are built once and shared by every instance.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.DisplayImages.Bitmap;
using Brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    public class DisplayContentBoxView : DisplayRectangleBaseView
    {
        #region Attributes

        /// <summary>
        /// Cached GDI bitmap for the bar graph, created on first use by ImgBarGraph and then kept
        /// for the life of the process.
        /// </summary>
        private static Bitmap  _imgBarGraph;
        /// <summary>
        /// WPF image made from the bar graph bitmap, shared by the Bar and BarSmall layouts.
        /// </summary>
        private static ImageSource _imgSBarGraph;

        private static Bitmap _imgVuMeter;
        private static ImageSource _imgSvueMeter;
        #endregion

        #region Properties

        /// <summary>
        /// Loads the bar graph picture from the resource library the first time it is read.
        /// </summary>
        private static Bitmap ImgBarGraph
        {
            get { return _imgBarGraph ?? (_imgBarGraph = new Bitmap(Library.CleanBarGraph3)); }
        }

        /// <summary>
        /// Converts the cached GDI bitmap into a WPF ImageSource through its HBITMAP handle, only
        /// once, so later draws reuse the same source. Reading it also forces ImgBarGraph to load.
        /// </summary>
        private static ImageSource ImgSBarGraph
        {
            get
            {
                return _imgSBarGraph ??
                       (_imgSBarGraph = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ImgBarGraph.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
            }
        }

        private static Bitmap ImgVuMeter
        {
            get
            {
                return _imgVuMeter ??
                       (_imgVuMeter = new Bitmap(Library.CleanVueMeter2));
            }
        }

        /// <summary>
        /// Same lazy conversion as ImgSBarGraph, for the VU meter picture used by the VuMeter and
        /// default layouts.
        /// </summary>
        private static ImageSource ImgSvueMeter
        {
            get
            {
                return _imgSvueMeter ??
                       (_imgSvueMeter = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ImgVuMeter.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
            }
        }

        /// <summary>
        /// Casts the base view model; the constructor only accepts a ContentBoxViewModel, so the
        /// cast holds for views built through it.
        /// </summary>
        ContentBoxViewModel ViewModel { get { return (ContentBoxViewModel) _viewModel; } }

        #endregion

        #region Constructors

        public DisplayContentBoxView(ContentBoxViewModel viewModel, DisplayEditorPresenter presenter)
            : base(viewModel, presenter)
        {
        }

        #endregion

        /// <summary>
        /// The base drawing comes first so the content appears on top of it. An Unknown content
        /// type stops after that.
        /// </summary>
        protected override void Draw(DrawingContext drawingContext)
        {
            base.Draw(drawingContext);

            if (ViewModel.TypeContent == ContentType.Unknown) { return; }

            // Value graphs are detected by the data object's type and its own content type, not
            // only by the box's TypeContent.
            ValueGraphViewModel value = ViewModel.DataObject as ValueGraphViewModel;
            if(value != null && value.TypeContent == ContentType.ValueGraph)
            {
                switch (value.Graph)
                {
                    case Graph.Bar:
                        { 
                            // Bar layout: the picture keeps its natural size at the first corner
                            // point, and the labels sit at fixed offsets from it, e.g. the value
                            // at (+10, +10) and the max label at (+150, +100).
                            drawingContext.DrawImage(ImgSBarGraph, new Rect(Points[0].X, Points[0].Y, ImgSBarGraph.Width, ImgSBarGraph.Height));

                            var valueText = CreateFormattedText(value.Value.DisplayedText, 36, 220, 60, TextAlignment.Center, "Verdana");
                            var unitText  = CreateFormattedText(value.Unit.DisplayedText,  16,  60, 20, TextAlignment.Left,   "Verdana");
                            var minText   = CreateFormattedText(String.Format("Min = {0}",value.Min.DisplayedText),  12,  80, 20, TextAlignment.Left,    "Verdana");
                            var maxText   = CreateFormattedText(String.Format("Max = {0}",value.Max.DisplayedText),  12,  80, 20, TextAlignment.Right,   "Verdana");

                            drawingContext.DrawText(valueText, new Point(Points[0].X + 10,  Points[0].Y + 10));
                            drawingContext.DrawText(unitText,  new Point(Points[0].X + 170, Points[0].Y + 60));
                            drawingContext.DrawText(minText,   new Point(Points[0].X + 10,  Points[0].Y + 100));
                            drawingContext.DrawText(maxText,   new Point(Points[0].X + 150, Points[0].Y + 100));
                        }
                        break;

                    case Graph.BarSmall:
                        {
                            // BarSmall stretches the same picture to the box width at a fixed
                            // height of 58, placed from the view model's Left and Top rather than
                            // from Points[0].
                            drawingContext.DrawImage(ImgSBarGraph, new Rect(ViewModel.Left, ViewModel.Top, ViewModel.Width, 58));

                            var valueText = CreateFormattedText(value.Value.DisplayedText, 10, 110, 30, TextAlignment.Left,  "Verdana");
                            var unitText  = CreateFormattedText(value.Unit.DisplayedText,  10, 110, 30, TextAlignment.Right, "Verdana");
                            var minText   = CreateFormattedText(value.Min.DisplayedText,   8,  110, 30, TextAlignment.Left,  "Verdana");
                            var maxText   = CreateFormattedText(value.Max.DisplayedText,   8,  110, 30, TextAlignment.Right, "Verdana");

                            drawingContext.DrawText(valueText, new Point(ViewModel.Left +10, ViewModel.Top + 25));
                            drawingContext.DrawText(unitText,  new Point(ViewModel.Left +110, ViewModel.Top + 25));
                            drawingContext.DrawText(minText,   new Point(ViewModel.Left +10, ViewModel.Top + 47));
                            drawingContext.DrawText(maxText,   new Point(ViewModel.Left +110, ViewModel.Top + 47));
                        }
                        break;

                    // Any Graph value other than Bar and BarSmall falls into this VU meter layout.
                    case Graph.VuMeter:
                    default:
                        {
                            drawingContext.DrawImage(ImgSvueMeter, new Rect(Points[0].X, Points[0].Y, ImgSvueMeter.Width, ImgSvueMeter.Height));

                            var valueText = CreateFormattedText(value.Value.DisplayedText, 16, 80, 20, TextAlignment.Left,  "Verdana");
                            var unitText  = CreateFormattedText(value.Unit.DisplayedText,  16, 60, 20, TextAlignment.Right, "Verdana");
                            var minText   = CreateFormattedText(value.Min.DisplayedText,   12, 40, 20, TextAlignment.Left,  "Verdana");
                            var maxText   = CreateFormattedText(value.Max.DisplayedText,   12, 40, 20, TextAlignment.Right, "Verdana");

                            drawingContext.DrawText(valueText, new Point(Points[0].X + 5,  Points[0].Y + 95));
                            drawingContext.DrawText(unitText,  new Point(Points[0].X + 175, Points[0].Y + 95));
                            // Min and max labels sit on the top edge, at the left and right ends
                            // of the meter.
                            drawingContext.DrawText(minText,   new Point(Points[0].X + 2,  Points[0].Y ));
                            drawingContext.DrawText(maxText,   new Point(Points[0].X + 198, Points[0].Y));
                        }
                        break;
                }
                // Returning here keeps the plain text branch from drawing over a graph.
                return;
            }

            if (ContentType.Image == ViewModel.TypeContent &&
                ViewModel.DataObject is ImageViewModel)
            {
                // The picture is loaded from the application's embedded library by name with a
                // .png extension, and a new BitmapImage is created on every draw.
                var source = new BitmapImage(new Uri("pack://application:,,,/JaldeMex.SoMachineBasic.DisplayModules;component/Resources/DisplayImages/library/" + (ViewModel.DataObject as ImageViewModel).ImageName + ".png"));
                drawingContext.DrawImage(source, new Rect(Points[0].X, Points[0].Y, source.Width, source.Height));
                return;
            }

            // Plain text is bounded by the box width and height and aligned as the model asks;
            // e.g. FontSize.Medium gives 12 px in the font from FontNameFrom.
            var text = CreateFormattedText(ViewModel.DisplayedText, FontSizeFrom(ViewModel.FontSize), _viewModel.Width, _viewModel.Height, AlignmentTypeToTextAlignmentConverter.GetTextAlignment(ViewModel.Alignment), FontNameFrom(ViewModel.FontSize));
            drawingContext.DrawText(text, Points[0]);
        }

        #region Private methods
        /// <summary>
        /// Treats value as a possible user label key: if a translation item exists and a resolve
        /// language is selected, the item's text for that language code replaces it; otherwise the
        /// text is drawn as given.
        /// </summary>
        private static  FormattedText CreateFormattedText(string value, int fontSize, int maxWidth, int maxHeight, TextAlignment alignment, string fontName)
        {
            var translationItemViewModel = UserLabelManagerViewModel.Instance.FindTranslationItemFromKey(value);

            if(translationItemViewModel != null && UserLabelManagerViewModel.Instance.SelectedResolveLanguage != null)
            {
                var lcId = UserLabelManagerViewModel.Instance.SelectedResolveLanguage.Code;
                value = translationItemViewModel[lcId];
            }

            // Built with the en-us culture and an initial size of 10, then resized to fontSize;
            // text wraps within maxWidth, and lines past maxHeight are not shown.
            var text = new FormattedText(value, CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface(fontName), 10, Brushes.Black);
            text.SetFontSize(fontSize);
            text.MaxTextWidth = maxWidth;
            text.MaxTextHeight = maxHeight;
            text.TextAlignment = alignment;
            return text;
        }

        /// <summary>
        /// Returns the same font name for every size.
        /// </summary>
        private static string FontNameFrom(FontSize size)
        {
            return "Arial Unicode MS";
        }
        /// <summary>
        /// Maps the model's font size to pixels: Small 7, Medium 12, Large 14, and 26 for any other
        /// value.
        /// </summary>
        private static int FontSizeFrom(FontSize size)
        {
            switch (size)
            {
                case FontSize.Small: { return 7; }

                case FontSize.Medium: { return 12; }

                case FontSize.Large: { return 14; }

                default: { return 26; }
            }
        }
        #endregion
    }
}
