using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A template whose body is a scroll panel of items (item 2), five lines between the header and the footer;
    /// a line's columns start where the template says (the title in the first column).
    /// </summary>
    public abstract class ScrollPanelTemplate : EmptyTemplate, IGridTemplate
    {
        protected ScrollPanelTemplate(TemplateType templateId, ScrollPanelViewModel.ScrollComposition composition, int secondElementPosition, int thirdElementPosition)
            : base(templateId)
        {
            this.AddElement(new ScrollPanelViewModel
            {
                Top = HeaderViewModel.BarHeight,
                Width = SystemSettings.Display.DisplaySettings.DisplayWidth,
                Height = SystemSettings.Display.DisplaySettings.DisplayHeight - (2 * HeaderViewModel.BarHeight),
                NbDisplayedElements = 5,
                Composition = composition,
                SecondElementPosition = secondElementPosition,
                ThirdElementPosition = thirdElementPosition
            });
        }

        public ScrollPanelViewModel ScrollPanel
        {
            get { return this.Elements.OfType<ScrollPanelViewModel>().First(); }
        }

        /// <summary>
        /// Removes an item of the panel.
        /// </summary>
        public void DeleteItem(ScrollPanelObjectViewModel item)
        {
            this.ScrollPanel.RemoveScrollPanelObject(item);
        }

        /// <summary>
        /// Tells the panel's items again, so that the editor redraws them.
        /// </summary>
        public void RefreshGrid()
        {
            this.ScrollPanel.OnPropertyChanged("ItemsCount");
        }

        /// <summary>
        /// Makes a text box of a title, a user label key or a text.
        /// </summary>
        protected static TextParameterViewModel Title(string title, bool isLabel)
        {
            return new TextParameterViewModel { Value = title, IsLabel = isLabel };
        }

        /// <summary>
        /// Inserts an item at an index (the end when the index is out of the list): its title in the first
        /// column, a text in the second and a variable in the third, each when given.
        /// </summary>
        protected void InsertItem(ScrollPanelObjectViewModel item, int index, string title, bool isLabel, string second, string variable)
        {
            item.FirstElement.DataObject = Title(title, isLabel);
            if (!string.IsNullOrEmpty(second))
            {
                item.SecondElement.DataObject = new CustomTextViewModel { Value = second };
            }

            if (!string.IsNullOrEmpty(variable))
            {
                item.ThirdElement.DataObject = (DisplayDataObjectViewModel)VariableViewModel.Create(variable)
                    ?? new ErrorParameterViewModel { Value = variable, ParameterKey = "Variable", IsRequired = true, ErrorKey = "DisplayInvalidValue" };
            }

            var objects = this.ScrollPanel.Objects;
            objects.Insert(index < 0 || index > objects.Count ? objects.Count : index, item);
        }

        /// <summary>
        /// Gives the page's R2 button (the help button) the alarm page: its event shows the alarms.
        /// </summary>
        public void AddOrUpdateAlarmAction()
        {
            this.SetAlarmAction();
        }
    }

    /// <summary>
    /// A line of a menu: its title and the page it goes to.
    /// </summary>
    public class MenuItemTemplate : ScrollPanelObjectViewModel
    {
        private string _destination;

        public string Destination
        {
            get { return this._destination; }
            set { this.SetValue(ref this._destination, value, "Destination"); }
        }

        public override KP_Object ToModel()
        {
            var model = base.ToModel();
            model.Attributes.Add(new KP_Attribute { Name = "Destination", DataObject = new Entities.Display.ScreenDefinitionFile.Text { TextValue = this.Destination } });
            return model;
        }

        public override void FromModel(KP_Object model)
        {
            base.FromModel(model);
            var destination = model.Attributes.FirstOrDefault(a => a.Name == "Destination");
            this.Destination = destination != null ? ((Entities.Display.ScreenDefinitionFile.Text)destination.DataObject).TextValue : null;
        }
    }

    /// <summary>
    /// A menu: lines that each go to a page.
    /// </summary>
    public class MenuTemplate : ScrollPanelTemplate
    {
        public MenuTemplate()
            : base(TemplateType.PopupMenu, ScrollPanelViewModel.ScrollComposition.FirstOnly, 0, 0)
        {
        }

        /// <summary>Adds a line at the end of the menu.</summary>
        public void AddMenuItemTemplate(string title, string destination, bool isLabel)
        {
            this.InsertMenuItemTemplate(this.ScrollPanel.Objects.Count, title, destination, isLabel);
        }

        /// <summary>Inserts a line at an index (the end when the index is out of the list).</summary>
        public void InsertMenuItemTemplate(int index, string title, string destination, bool isLabel)
        {
            this.InsertItem(new MenuItemTemplate { Destination = destination }, index, title, isLabel, null, null);
        }
    }

    /// <summary>
    /// A monitor: lines that each show a variable beside a title; a line has no text, so its (empty) second column
    /// starts where the variable's third does.
    /// </summary>
    public class MonitorTemplate : ScrollPanelTemplate
    {
        public MonitorTemplate()
            : base(TemplateType.Monitor, ScrollPanelViewModel.ScrollComposition.FirstSecondThields, 120, 120)
        {
        }

        public void AddMonitorItemTemplate(string variable, string title, bool isLabel)
        {
            this.InsertMonitorItemTemplate(-1, variable, title, isLabel);
        }

        public void InsertMonitorItemTemplate(int index, string variable, string title, bool isLabel)
        {
            this.InsertItem(new MonitorItemTemplate(), index, title, isLabel, null, variable);
        }

        /// <summary>A line of a monitor.</summary>
        public class MonitorItemTemplate : ScrollPanelObjectViewModel
        {
        }
    }

    /// <summary>A control table: lines that each show a title, a text and a variable the user can edit.</summary>
    public class CtrlTableTemplate : ScrollPanelTemplate
    {
        public CtrlTableTemplate()
            : this(TemplateType.ControlTable)
        {
        }

        protected CtrlTableTemplate(TemplateType templateId)
            : base(templateId, ScrollPanelViewModel.ScrollComposition.FirstSecondThields, 100, 160)
        {
        }

        public void AddCtrlTableItem(string title, string variable, string text, bool isLabel)
        {
            this.InsertCtrlTableItem(-1, title, text, variable, isLabel);
        }

        public void InsertCtrlTableItem(int index, string title, string text, string variable, bool isLabel)
        {
            this.InsertItem(new CtrlTableItemTemplate(), index, title, isLabel, text, variable);
        }

        /// <summary>A line of a control table.</summary>
        public class CtrlTableItemTemplate : ScrollPanelObjectViewModel
        {
        }
    }

    /// <summary>A control table of one variable per screen.</summary>
    public class CtrlTableTemplateMono : CtrlTableTemplate
    {
        public CtrlTableTemplateMono()
            : base(TemplateType.ControlTableMono)
        {
        }

        public void AddCtrlTableMonoItem(string title, string variable, string text, bool isLabel)
        {
            this.AddCtrlTableItem(title, variable, text, isLabel);
        }

        public void InsertCtrlTableMonoItem(int index, string title, string text, string variable, bool isLabel)
        {
            this.InsertCtrlTableItem(index, title, text, variable, isLabel);
        }
    }

    /// <summary>
    /// A page that draws variables as graphs: for each graph (suffix "" for one graph, "1" and "2" for two)
    /// the variable shown (GraphValue), its unit, its minimum and maximum, and whether the user may edit
    /// the value on the display (Edit). They are kept in the page's model as a "Graph" object per graph, which
    /// also names the kind of graph drawn and its place, so that a plain page made of the page shows it.
    /// </summary>
    public abstract class GraphTemplate : EmptyTemplate
    {
        private const string GraphKind = "Graph";
        private readonly Graph _graph;
        private readonly string[] _suffixes;

        protected GraphTemplate(TemplateType templateId, Graph graph, params string[] suffixes)
            : base(templateId)
        {
            this._graph = graph;
            this._suffixes = suffixes;
            foreach (var suffix in suffixes)
            {
                this.Add(new ContentSelectorProperty("GraphValue" + suffix));
                this.Add(new ContentSelectorProperty("Unit" + suffix, new CustomTextViewModel()));
                this.Add(new ContentSelectorProperty("Min" + suffix));
                this.Add(new ContentSelectorProperty("Max" + suffix));
                this.Add(new BoolProperty("Edit" + suffix));
            }
        }

        /// <summary>
        /// Gives the page's R2 button (the help button) the alarm page: its event shows the alarms.
        /// </summary>
        public void AddOrUpdateAlarmAction()
        {
            this.SetAlarmAction();
        }

        public override KP_Page ToPageModel()
        {
            var model = base.ToPageModel();
            for (int i = 0; i < this._suffixes.Length; i++)
            {
                // below a 20-pixel header, over a 20-pixel footer: one graph fills the screen between them, two
                // small bars (58 pixels high as drawn) are put one above the other
                string suffix = this._suffixes[i];
                var graph = new KP_Object { Kind = GraphKind, Top = 20 + (i * 60), Width = SystemSettings.Display.DisplaySettings.DisplayWidth, Height = this._suffixes.Length > 1 ? 58 : 120 };
                graph.Attributes.Add(new KP_Attribute { Name = GraphKind, DataObject = new Entities.Display.ScreenDefinitionFile.Text { TextValue = this._graph.ToString() } });
                foreach (var property in this.OfType<ContentSelectorProperty>().Where(p => p.DataObject != null && p.Name.EndsWith(suffix, System.StringComparison.Ordinal)))
                {
                    graph.Attributes.Add(new KP_Attribute { Name = property.Name, DataObject = property.DataObject.ToModel() });
                }

                foreach (var property in this.OfType<BoolProperty>().Where(p => p.Name.EndsWith(suffix, System.StringComparison.Ordinal)))
                {
                    graph.Attributes.Add(new KP_Attribute { Name = property.Name, DataObject = new Entities.Display.ScreenDefinitionFile.Text { TextValue = property.Value ? "1" : "0" } });
                }

                model.Zones[0].Objects.Add(graph);
            }

            return model;
        }

        public override void FromPageModel(KP_Page model)
        {
            var graphs = model.Zones.Count > 0 ? model.Zones[0].Objects.Where(o => o.Kind == GraphKind).ToList() : new System.Collections.Generic.List<KP_Object>();
            graphs.ForEach(graph => model.Zones[0].Objects.Remove(graph));
            base.FromPageModel(model);
            foreach (var attribute in graphs.SelectMany(graph => graph.Attributes))
            {
                var property = this.Property(attribute.Name);
                if (property is BoolProperty)
                {
                    ((BoolProperty)property).Value = ((Entities.Display.ScreenDefinitionFile.Text)attribute.DataObject).TextValue == "1";
                }
                else if (property is ContentSelectorProperty)
                {
                    var data = DisplayDataObjectViewModel.FromModel(attribute.DataObject);
                    int value;
                    if (data is CustomTextViewModel && !property.Name.StartsWith("Unit", System.StringComparison.Ordinal) && int.TryParse(data.DisplayedText, out value))
                    {
                        data = new WordValueViewModel(value);
                    }

                    ((ContentSelectorProperty)property).SetDataObject(data);
                }
            }
        }
    }

    /// <summary>A bar graph.</summary>
    public class BarGraphTemplate : GraphTemplate
    {
        public BarGraphTemplate()
            : base(TemplateType.BarGraph, Graph.Bar, string.Empty)
        {
        }
    }

    /// <summary>Two small bar graphs, one above the other.</summary>
    public class DoubleBarGraphTemplate : GraphTemplate
    {
        public DoubleBarGraphTemplate()
            : base(TemplateType.FlowMeterPage, Graph.BarSmall, "1", "2")
        {
        }
    }

    /// <summary>A VU meter.</summary>
    public class VuMeterTemplate : GraphTemplate
    {
        public VuMeterTemplate()
            : base(TemplateType.VURoundable, Graph.VuMeter, string.Empty)
        {
        }
    }
}
