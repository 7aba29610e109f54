using System;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// A list of items scrolled on a page (the lines of a menu, a monitor, a control table): it shows
    /// <see cref="NbDisplayedElements"/> items at once, each in one, two or three columns.
    /// </summary>
    public class ScrollPanelViewModel : DisplayGraphicsBaseViewModel
    {
        /// <summary>The columns of each item.</summary>
        public enum ScrollComposition
        {
            FirstOnly,
            FirstSecondColumns,
            FirstSecondThields
        }

        private int _nbDisplayedElements = 1;
        private ScrollComposition _composition;
        private Orientation _orientation;
        private int _secondElementPosition;
        private int _thirdElementPosition;

        public ScrollPanelViewModel()
        {
            this.Objects = new ObservableCollection<ScrollPanelObjectViewModel>();
            this.Objects.CollectionChanged += (s, e) => this.OnPropertyChanged("ItemsCount");
        }

        /// <summary>Gets the items of the list.</summary>
        public ObservableCollection<ScrollPanelObjectViewModel> Objects { get; private set; }

        /// <summary>Gets the number of items.</summary>
        public int ItemsCount
        {
            get { return this.Objects.Count; }
        }

        /// <summary>Gets or sets the number of items shown at once (at least 1).</summary>
        public int NbDisplayedElements
        {
            get { return this._nbDisplayedElements; }
            set { this.SetValue(ref this._nbDisplayedElements, Math.Max(1, value), "NbDisplayedElements"); }
        }

        public ScrollComposition Composition
        {
            get { return this._composition; }
            set { this.SetValue(ref this._composition, value, "Composition"); }
        }

        public Orientation Orientation
        {
            get { return this._orientation; }
            set { this.SetValue(ref this._orientation, value, "Orientation"); }
        }

        /// <summary>Gets or sets where the second column starts, from the panel's edge.</summary>
        public int SecondElementPosition
        {
            get { return this._secondElementPosition; }
            set { this.SetValue(ref this._secondElementPosition, value, "SecondElementPosition"); }
        }

        /// <summary>Gets or sets where the third column starts, from the panel's edge.</summary>
        public int ThirdElementPosition
        {
            get { return this._thirdElementPosition; }
            set { this.SetValue(ref this._thirdElementPosition, value, "ThirdElementPosition"); }
        }

        public AlignmentType FirstColumnAlignment { get; set; }

        public AlignmentType SecondColumnAlignment { get; set; }

        public AlignmentType ThirdColumnAlignment { get; set; }

        /// <summary>Gets the item at an index.</summary>
        public ScrollPanelObjectViewModel ScrollPanelObject(int index)
        {
            return this.Objects[index];
        }

        /// <summary>Removes an item, letting it go.</summary>
        public void RemoveScrollPanelObject(ScrollPanelObjectViewModel item)
        {
            if (this.Objects.Remove(item))
            {
                item.Dispose();
            }
        }

        /// <summary>
        /// Handles 5 and 6 are the starts of the second and third columns (from the top of a horizontal panel, from
        /// the left of a vertical one, as the editor draws them): dragged to (x, y), the column starts there.
        /// </summary>
        public override void ResizeObjet(int x, int y, int handleNumber)
        {
            int position = this.Orientation == Orientation.Horizontal ? y - this.Top : x - this.Left;
            if (handleNumber == 5)
            {
                this.SecondElementPosition = position;
            }
            else if (handleNumber == 6)
            {
                this.ThirdElementPosition = position;
            }
            else
            {
                base.ResizeObjet(x, y, handleNumber);
            }
        }

        public override void Dispose()
        {
            foreach (var item in this.Objects)
            {
                item.Dispose();
            }

            base.Dispose();
        }

        public override KP_Object ToModel()
        {
            var model = base.ToModel();
            model.Attributes.Add(new KP_Attribute { Name = "NbDisplayedElements", DataObject = new Text { TextValue = this.NbDisplayedElements.ToString(System.Globalization.CultureInfo.InvariantCulture) } });
            model.Attributes.Add(new KP_Attribute { Name = "Composition", DataObject = new Text { TextValue = this.Composition.ToString() } });
            model.Attributes.Add(new KP_Attribute { Name = "SecondElementPosition", DataObject = new Text { TextValue = this.SecondElementPosition.ToString(System.Globalization.CultureInfo.InvariantCulture) } });
            model.Attributes.Add(new KP_Attribute { Name = "ThirdElementPosition", DataObject = new Text { TextValue = this.ThirdElementPosition.ToString(System.Globalization.CultureInfo.InvariantCulture) } });
            model.Objects.AddRange(this.Objects.Select(o => o.ToModel()));
            return model;
        }

        public override void FromModel(KP_Object model)
        {
            base.FromModel(model);
            this.NbDisplayedElements = Number(model, "NbDisplayedElements", 1);
            var composition = model.Attributes.FirstOrDefault(a => a.Name == "Composition");
            this.Composition = composition != null ? (ScrollComposition)System.Enum.Parse(typeof(ScrollComposition), ((Text)composition.DataObject).TextValue) : ScrollComposition.FirstOnly;
            this.SecondElementPosition = Number(model, "SecondElementPosition", 0);
            this.ThirdElementPosition = Number(model, "ThirdElementPosition", 0);
            this.Objects.Clear();
            foreach (var child in model.Objects)
            {
                this.Objects.Add(ScrollPanelObjectViewModel.Create(child));
            }
        }

        private static int Number(KP_Object model, string name, int missing)
        {
            var attribute = model.Attributes.FirstOrDefault(a => a.Name == name);
            return attribute != null ? int.Parse(((Text)attribute.DataObject).TextValue, System.Globalization.CultureInfo.InvariantCulture) : missing;
        }
    }
}
