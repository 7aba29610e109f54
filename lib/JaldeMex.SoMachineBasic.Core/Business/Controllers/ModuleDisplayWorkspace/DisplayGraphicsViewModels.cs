using System;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// The direction a scroll panel lists its items in.
    /// </summary>
    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    /// <summary>
    /// An item drawn on a page: its place and size, in display pixels. The editor moves it and resizes it by
    /// its handles (1 top left, 2 top right, 3 bottom right, 4 bottom left); it never gets smaller than 1.
    /// </summary>
    public class DisplayGraphicsBaseViewModel : DisplayBaseViewModel
    {
        private int _left;
        private int _top;
        private int _width = 1;
        private int _height = 1;
        private bool _isVisible = true;
        private bool _isSelectableInEditor = true;

        public int Left
        {
            get { return this._left; }
            set { this.SetValue(ref this._left, value, "Left"); }
        }

        public int Top
        {
            get { return this._top; }
            set { this.SetValue(ref this._top, value, "Top"); }
        }

        public int Width
        {
            get { return this._width; }
            set { this.SetValue(ref this._width, Math.Max(1, value), "Width"); }
        }

        public int Height
        {
            get { return this._height; }
            set { this.SetValue(ref this._height, Math.Max(1, value), "Height"); }
        }

        /// <summary>Gets or sets a value indicating whether the item is drawn.</summary>
        public bool IsVisible
        {
            get { return this._isVisible; }
            set { this.SetValue(ref this._isVisible, value, "IsVisible"); }
        }

        /// <summary>Gets or sets a value indicating whether the editor lets the user select the item.</summary>
        public bool IsSelectableInEditor
        {
            get { return this._isSelectableInEditor; }
            set { this._isSelectableInEditor = value; }
        }

        /// <summary>
        /// Resizes the item by dragging one of its handles (1 top left, 2 top right, 3 bottom right, 4 bottom left)
        /// to the point (x, y) of the page, the mouse's position; the opposite sides stay.
        /// </summary>
        public virtual void ResizeObjet(int x, int y, int handleNumber)
        {
            bool movesLeft = handleNumber == 1 || handleNumber == 4;
            bool movesTop = handleNumber == 1 || handleNumber == 2;
            int newWidth = movesLeft ? this.Left + this.Width - x : x - this.Left;
            int newHeight = movesTop ? this.Top + this.Height - y : y - this.Top;
            if (newWidth >= 1)
            {
                this.Left = movesLeft ? x : this.Left;
                this.Width = newWidth;
            }

            if (newHeight >= 1)
            {
                this.Top = movesTop ? y : this.Top;
                this.Height = newHeight;
            }
        }

        /// <summary>
        /// Writes the item to the model: its kind and place; the kinds add their attributes.
        /// </summary>
        public virtual KP_Object ToModel()
        {
            return new KP_Object { Kind = this.GetType().Name, Left = this.Left, Top = this.Top, Width = this.Width, Height = this.Height };
        }

        /// <summary>
        /// Reads the item's place (and, in the kinds, their attributes) from the model.
        /// </summary>
        public virtual void FromModel(KP_Object model)
        {
            this.Left = (int)model.Left;
            this.Top = (int)model.Top;
            this.Width = (int)model.Width;
            this.Height = (int)model.Height;
        }
    }

    /// <summary>
    /// An item that holds other items.
    /// </summary>
    public class DisplayGraphicsClusterViewModel : DisplayGraphicsBaseViewModel
    {
        public DisplayGraphicsClusterViewModel()
        {
            this.Elements = new ObservableCollection<DisplayGraphicsBaseViewModel>();
        }

        /// <summary>Gets the items held.</summary>
        public ObservableCollection<DisplayGraphicsBaseViewModel> Elements { get; private set; }

        public override KP_Object ToModel()
        {
            var model = base.ToModel();
            model.Objects.AddRange(this.Elements.Select(e => e.ToModel()));
            return model;
        }

        public override void FromModel(KP_Object model)
        {
            base.FromModel(model);
            this.Elements.Clear();
            foreach (var child in model.Objects)
            {
                this.Elements.Add(DisplayViewModelFactory.Create(child));
            }
        }
    }

    /// <summary>
    /// A horizontal or vertical line; its thickness is its height (horizontal) or its width (vertical).
    /// </summary>
    public class LineViewModel : DisplayGraphicsBaseViewModel
    {
        public enum LineOrientation
        {
            Horizontal,
            Vertical
        }

        private LineOrientation _orientation;

        public LineViewModel()
        {
            this.Thickness = 1;
        }

        public LineOrientation Orientation
        {
            get { return this._orientation; }
            set { this.SetValue(ref this._orientation, value, "Orientation"); }
        }

        /// <summary>Gets or sets the thickness of the line.</summary>
        public int Thickness
        {
            get { return this.Orientation == LineOrientation.Horizontal ? this.Height : this.Width; }
            set
            {
                if (this.Orientation == LineOrientation.Horizontal)
                {
                    this.Height = value;
                }
                else
                {
                    this.Width = value;
                }
            }
        }

        /// <summary>
        /// A line has two handles (1 its start, 2 its end) and only gets longer or shorter.
        /// </summary>
        public override void ResizeObjet(int x, int y, int handleNumber)
        {
            bool horizontal = this.Orientation == LineOrientation.Horizontal;
            bool start = handleNumber == 1;
            int keptX = start ? this.Left : this.Left + this.Width;
            int keptY = start ? this.Top : this.Top + this.Height;
            base.ResizeObjet(horizontal ? x : keptX, horizontal ? keptY : y, start ? 1 : 3);
        }

        public override KP_Object ToModel()
        {
            var model = base.ToModel();
            model.Attributes.Add(new KP_Attribute { Name = "Orientation", DataObject = new Text { TextValue = this.Orientation.ToString() } });
            return model;
        }

        public override void FromModel(KP_Object model)
        {
            var attribute = model.Attributes.FirstOrDefault(a => a.Name == "Orientation");
            this.Orientation = attribute != null && ((Text)attribute.DataObject).TextValue == "Vertical" ? LineOrientation.Vertical : LineOrientation.Horizontal;
            base.FromModel(model);
        }
    }

    /// <summary>
    /// A rectangle drawn with a line of the given thickness.
    /// </summary>
    public class RectangleViewModel : DisplayGraphicsBaseViewModel
    {
        private int _thickness = 1;

        public int Thickness
        {
            get { return this._thickness; }
            set { this.SetValue(ref this._thickness, Math.Max(1, value), "Thickness"); }
        }
    }

    /// <summary>
    /// A box that shows a content: a text, a label, a value, an image or a graph (read also from the graph
    /// object of a graph page, which <see cref="DisplayViewModelFactory.Create"/> makes a content box of).
    /// </summary>
    public class ContentBoxViewModel : DisplayGraphicsBaseViewModel
    {
        private DisplayDataObjectViewModel _dataObject;
        private AlignmentType _alignment;
        private FontSize _fontSize = FontSize.Medium;

        /// <summary>Gets or sets the content shown.</summary>
        public DisplayDataObjectViewModel DataObject
        {
            get { return this._dataObject; }
            set
            {
                this.SetValue(ref this._dataObject, value, "DataObject");
                this.OnPropertyChanged("DisplayedText");
                this.OnPropertyChanged("TypeContent");
            }
        }

        /// <summary>Gets the kind of the content.</summary>
        public ContentType TypeContent
        {
            get { return this.DataObject != null ? this.DataObject.TypeContent : ContentType.Unknown; }
        }

        /// <summary>Gets the text the editor draws for the content.</summary>
        public string DisplayedText
        {
            get { return this.DataObject != null ? this.DataObject.DisplayedText : string.Empty; }
        }

        public AlignmentType Alignment
        {
            get { return this._alignment; }
            set { this.SetValue(ref this._alignment, value, "Alignment"); }
        }

        public FontSize FontSize
        {
            get { return this._fontSize; }
            set { this.SetValue(ref this._fontSize, value, "FontSize"); }
        }

        public override KP_Object ToModel()
        {
            var model = base.ToModel();
            if (this.DataObject != null)
            {
                model.Attributes.Add(new KP_Attribute { Name = "Content", DataObject = this.DataObject.ToModel() });
            }

            if (this.DataObject is ValueGraphViewModel)
            {
                ((ValueGraphViewModel)this.DataObject).ToObject(model);
            }

            return model;
        }

        public override void FromModel(KP_Object model)
        {
            base.FromModel(model);
            var attribute = model.Attributes.FirstOrDefault(a => a.Name == "Content");
            this.DataObject = (DisplayDataObjectViewModel)ValueGraphViewModel.FromObject(model) ?? (attribute != null ? DisplayDataObjectViewModel.FromModel(attribute.DataObject) : null);
        }
    }

    /// <summary>A box of text placed with the text tool.</summary>
    public class TextBoxViewModel : ContentBoxViewModel
    {
    }

    /// <summary>A box showing an I/O placed with the I/O tool.</summary>
    public class IOBoxViewModel : ContentBoxViewModel
    {
    }

    /// <summary>A box showing a memory variable placed with the memory tool.</summary>
    public class MemoryBoxViewModel : ContentBoxViewModel
    {
    }

    /// <summary>
    /// The header of a page, over the screen's width: the box of its page's title, which the editor draws; neither is
    /// selected in the editor. Its place is written, not its box (the title is the page's).
    /// </summary>
    public class HeaderViewModel : DisplayGraphicsClusterViewModel
    {
        /// <summary>The height of a page's header and footer.</summary>
        public const int BarHeight = 20;

        public HeaderViewModel()
        {
            this.Width = SystemSettings.Display.DisplaySettings.DisplayWidth;
            this.Height = BarHeight;
            this.IsSelectableInEditor = false;
            this.Elements.Add(new ContentBoxViewModel { Width = this.Width, Height = BarHeight, Alignment = AlignmentType.Center, IsSelectableInEditor = false });
        }

        /// <summary>
        /// Shows a title in the header's box.
        /// </summary>
        public void ShowTitle(string title)
        {
            ((ContentBoxViewModel)this.Elements[0]).DataObject = new TextParameterViewModel { Value = title };
        }

        public override KP_Object ToModel()
        {
            var model = base.ToModel();
            model.Objects.Clear();
            return model;
        }

        public override void FromModel(KP_Object model)
        {
            var title = this.Elements[0];
            base.FromModel(model);
            this.Elements.Add(title);
        }
    }

    /// <summary>
    /// The footer of a page: its buttons R1 to R4. Each button shows the caption its page gives it (a user
    /// label key or a text, in its box) unless the user wrote another text for it (its text property). The footer
    /// holds, at the bottom of the screen, a box per button of the caption shown, which the editor draws; none of
    /// them is selected in the editor.
    /// </summary>
    public class FooterViewModel : DisplayGraphicsClusterViewModel
    {
        /// <summary>The greatest length of a button caption (the page tree's button text size).</summary>
        public const int ButtonTextMaxLength = 9;

        /// <summary>The boxes of the buttons' captions, R1 to R4.</summary>
        public readonly ContentBoxViewModel _r1ButtonViewModel = new ContentBoxViewModel();
        public readonly ContentBoxViewModel _r2ButtonViewModel = new ContentBoxViewModel();
        public readonly ContentBoxViewModel _r3ButtonViewModel = new ContentBoxViewModel();
        public readonly ContentBoxViewModel _r4ButtonViewModel = new ContentBoxViewModel();

        public FooterViewModel()
        {
            this.R1TextProperty = new ButtonTextProperty("R1Text", ButtonTextMaxLength, string.Empty, true) { OwnerType = ApplicationOwnerType.ButtonR1 };
            this.R2TextProperty = new ButtonTextProperty("R2Text", ButtonTextMaxLength, string.Empty, true) { OwnerType = ApplicationOwnerType.ButtonR2 };
            this.R3TextProperty = new ButtonTextProperty("R3Text", ButtonTextMaxLength, string.Empty, true) { OwnerType = ApplicationOwnerType.ButtonR3 };
            this.R4TextProperty = new ButtonTextProperty("R4Text", ButtonTextMaxLength, string.Empty, true) { OwnerType = ApplicationOwnerType.ButtonR4 };
            this.Top = SystemSettings.Display.DisplaySettings.DisplayHeight - HeaderViewModel.BarHeight;
            this.Width = SystemSettings.Display.DisplaySettings.DisplayWidth;
            this.Height = HeaderViewModel.BarHeight;
            this.IsSelectableInEditor = false;
            foreach (var button in this.Texts)
            {
                this.Add(button);
                button.PropertyChanged += (s, e) => this.ShowCaptions();
                this.Elements.Add(new ContentBoxViewModel { Left = this.Elements.Count * this.Width / 4, Top = this.Top, Width = this.Width / 4, Height = this.Height, Alignment = AlignmentType.Center, IsSelectableInEditor = false });
            }
        }

        public ButtonTextProperty R1TextProperty { get; private set; }

        public ButtonTextProperty R2TextProperty { get; private set; }

        public ButtonTextProperty R3TextProperty { get; private set; }

        public ButtonTextProperty R4TextProperty { get; private set; }

        /// <summary>Gets or sets the label key of R2's caption (null when the caption is a text).</summary>
        public string LabelR2
        {
            get { return Caption(this._r2ButtonViewModel, true); }
            set { this.SetCaption(1, true, value); }
        }

        /// <summary>Gets or sets the text of R2's caption (null when the caption is a label).</summary>
        public string TextR2
        {
            get { return Caption(this._r2ButtonViewModel, false); }
            set { this.SetCaption(1, false, value); }
        }

        public string LabelR3
        {
            get { return Caption(this._r3ButtonViewModel, true); }
            set { this.SetCaption(2, true, value); }
        }

        public string TextR3
        {
            get { return Caption(this._r3ButtonViewModel, false); }
            set { this.SetCaption(2, false, value); }
        }

        private ButtonTextProperty[] Texts
        {
            get { return new[] { this.R1TextProperty, this.R2TextProperty, this.R3TextProperty, this.R4TextProperty }; }
        }

        private ContentBoxViewModel[] Boxes
        {
            get { return new[] { this._r1ButtonViewModel, this._r2ButtonViewModel, this._r3ButtonViewModel, this._r4ButtonViewModel }; }
        }

        /// <summary>
        /// Sets the caption of a button (0 for R1), a label key or a text.
        /// </summary>
        public void SetCaption(int button, bool isLabel, string caption)
        {
            this.Boxes[button].DataObject = new TextParameterViewModel { Value = caption, IsLabel = isLabel };
            this.ShowCaptions();
            this.OnPropertyChanged("R" + (button + 1));
        }

        /// <summary>
        /// Gets the caption a button shows: the user's text, else its page's caption.
        /// </summary>
        public string ShownCaption(int button)
        {
            return !string.IsNullOrEmpty(this.Texts[button].Value) ? this.Texts[button].Value : this.Boxes[button].DisplayedText;
        }

        /// <summary>
        /// Writes the buttons to a zone: an object per button, its page's caption as attribute 0 and the
        /// user's text, when given, as attribute 1.
        /// </summary>
        public KP_Zone ToZone()
        {
            var zone = new KP_Zone();
            for (int i = 0; i < 4; i++)
            {
                var box = this.Boxes[i];
                var button = new KP_Object { Kind = "R" + (i + 1) };
                button.Attributes.Add(new KP_Attribute { Name = "Caption", DataObject = box.DataObject != null ? box.DataObject.ToModel() : new Text { TextValue = string.Empty } });
                if (!string.IsNullOrEmpty(this.Texts[i].Value))
                {
                    button.Attributes.Add(new KP_Attribute { Name = "Text", DataObject = new Text { TextValue = this.Texts[i].Value } });
                }

                zone.Objects.Add(button);
            }

            return zone;
        }

        /// <summary>
        /// Reads the buttons from a zone.
        /// </summary>
        public void FromZone(KP_Zone zone)
        {
            for (int i = 0; i < 4 && i < zone.Objects.Count; i++)
            {
                var attributes = zone.Objects[i].Attributes;
                if (attributes.Count > 0)
                {
                    this.Boxes[i].DataObject = DisplayDataObjectViewModel.FromModel(attributes[0].DataObject);
                }

                this.Texts[i].Value = attributes.Count > 1 ? ((Text)attributes[1].DataObject).TextValue : string.Empty;
            }

            this.ShowCaptions();
        }

        /// <summary>
        /// Gives the boxes the editor draws the captions the buttons show.
        /// </summary>
        private void ShowCaptions()
        {
            for (int i = 0; i < 4; i++)
            {
                ((ContentBoxViewModel)this.Elements[i]).DataObject = new TextParameterViewModel { Value = this.ShownCaption(i) };
            }
        }

        private static string Caption(ContentBoxViewModel box, bool label)
        {
            var text = box.DataObject as TextParameterViewModel;
            return text != null && text.IsLabel == label ? text.Value : null;
        }
    }
}
