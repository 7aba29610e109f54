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
        private int _width;
        private int _height;
        private bool _isVisible = true;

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

        /// <summary>Gets a value indicating whether the editor lets the user select the item.</summary>
        public virtual bool IsSelectableInEditor
        {
            get { return true; }
        }

        /// <summary>
        /// Resizes the item by dragging one of its handles by (dX, dY).
        /// </summary>
        public virtual void ResizeObjet(int dX, int dY, int handleNumber)
        {
            bool movesLeft = handleNumber == 1 || handleNumber == 4;
            bool movesTop = handleNumber == 1 || handleNumber == 2;
            int newWidth = movesLeft ? this.Width - dX : this.Width + dX;
            int newHeight = movesTop ? this.Height - dY : this.Height + dY;
            if (newWidth >= 1)
            {
                this.Left += movesLeft ? dX : 0;
                this.Width = newWidth;
            }

            if (newHeight >= 1)
            {
                this.Top += movesTop ? dY : 0;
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
        public override void ResizeObjet(int dX, int dY, int handleNumber)
        {
            bool horizontal = this.Orientation == LineOrientation.Horizontal;
            base.ResizeObjet(horizontal ? dX : 0, horizontal ? 0 : dY, handleNumber == 1 ? 1 : 3);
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
    /// A box that shows a content: a text, a label, a value, an image or a bar graph.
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

            return model;
        }

        public override void FromModel(KP_Object model)
        {
            base.FromModel(model);
            var attribute = model.Attributes.FirstOrDefault(a => a.Name == "Content");
            this.DataObject = attribute != null ? DisplayDataObjectViewModel.FromModel(attribute.DataObject) : null;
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
    /// The header of a page: its title.
    /// </summary>
    public class HeaderViewModel : ContentBoxViewModel
    {
        public override bool IsSelectableInEditor
        {
            get { return false; }
        }
    }

    /// <summary>
    /// The footer of a page: the captions of its buttons R1 to R4, each a user label key or a text.
    /// </summary>
    public class FooterViewModel : DisplayGraphicsBaseViewModel
    {
        /// <summary>The greatest length of a button caption (the page tree's button text size).</summary>
        public const int ButtonTextMaxLength = 9;

        private readonly bool[] _isLabel = new bool[4];

        public FooterViewModel()
        {
            this.R1TextProperty = new ButtonTextProperty("R1Text", ButtonTextMaxLength) { OwnerType = ApplicationOwnerType.ButtonR1 };
            this.R2TextProperty = new ButtonTextProperty("R2Text", ButtonTextMaxLength) { OwnerType = ApplicationOwnerType.ButtonR2 };
            this.R3TextProperty = new ButtonTextProperty("R3Text", ButtonTextMaxLength) { OwnerType = ApplicationOwnerType.ButtonR3 };
            this.R4TextProperty = new ButtonTextProperty("R4Text", ButtonTextMaxLength) { OwnerType = ApplicationOwnerType.ButtonR4 };
            foreach (var button in this.Buttons)
            {
                this.Add(button);
            }
        }

        public ButtonTextProperty R1TextProperty { get; private set; }

        public ButtonTextProperty R2TextProperty { get; private set; }

        public ButtonTextProperty R3TextProperty { get; private set; }

        public ButtonTextProperty R4TextProperty { get; private set; }

        /// <summary>Gets or sets the label key of R2's caption (null when the caption is a text).</summary>
        public string LabelR2
        {
            get { return this.Caption(1, true); }
            set { this.SetCaption(1, true, value); }
        }

        /// <summary>Gets or sets the text of R2's caption (null when the caption is a label).</summary>
        public string TextR2
        {
            get { return this.Caption(1, false); }
            set { this.SetCaption(1, false, value); }
        }

        public string LabelR3
        {
            get { return this.Caption(2, true); }
            set { this.SetCaption(2, true, value); }
        }

        public string TextR3
        {
            get { return this.Caption(2, false); }
            set { this.SetCaption(2, false, value); }
        }

        public override bool IsSelectableInEditor
        {
            get { return false; }
        }

        private ButtonTextProperty[] Buttons
        {
            get { return new[] { this.R1TextProperty, this.R2TextProperty, this.R3TextProperty, this.R4TextProperty }; }
        }

        /// <summary>
        /// Sets the caption of a button (0 for R1), a label key or a text.
        /// </summary>
        public void SetCaption(int button, bool isLabel, string caption)
        {
            this._isLabel[button] = isLabel;
            this.Buttons[button].Value = caption;
        }

        /// <summary>
        /// Writes the captions to a zone: an object per button, its caption as attribute 0.
        /// </summary>
        public KP_Zone ToZone()
        {
            var zone = new KP_Zone();
            for (int i = 0; i < 4; i++)
            {
                var caption = this._isLabel[i] ? (DataObjectBase)new Label { Name = this.Buttons[i].Value } : new Text { TextValue = this.Buttons[i].Value };
                var button = new KP_Object { Kind = "R" + (i + 1) };
                button.Attributes.Add(new KP_Attribute { Name = "Caption", DataObject = caption });
                zone.Objects.Add(button);
            }

            return zone;
        }

        /// <summary>
        /// Reads the captions from a zone.
        /// </summary>
        public void FromZone(KP_Zone zone)
        {
            for (int i = 0; i < 4 && i < zone.Objects.Count; i++)
            {
                var data = zone.Objects[i].Attributes.Count > 0 ? zone.Objects[i].Attributes[0].DataObject : null;
                var label = data as Label;
                var text = data as Text;
                if (label != null)
                {
                    this.SetCaption(i, true, label.Name);
                }
                else if (text != null)
                {
                    this.SetCaption(i, false, text.TextValue);
                }
            }
        }

        private string Caption(int button, bool label)
        {
            return this._isLabel[button] == label ? this.Buttons[button].Value : null;
        }
    }
}
