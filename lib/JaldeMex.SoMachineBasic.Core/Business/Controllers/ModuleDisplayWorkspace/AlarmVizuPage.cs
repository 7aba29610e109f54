using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template.AlarmVizuPage;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// The alarm page: the alarms (a bit and its text, a user label key or a text) and the page's own
    /// footer captions and events, kept in the application.
    /// </summary>
    public class AlarmVizuPage : ZoneSetupPage
    {
        private ObservableCollection<AlarmItem> _alarmItems = new ObservableCollection<AlarmItem>();

        public AlarmVizuPage()
            : base(TemplateType.AlarmViewer)
        {
            this.IsReadOnly = false;
        }

        public event ZoneChangedEventHandler AlarmZoneChangedEvent;

        /// <summary>Gets or sets a value indicating whether the page is being read from the project (no zone change told).</summary>
        public bool IsLoading { get; set; }

        public ObservableCollection<AlarmItem> AlarmItems
        {
            get { return this._alarmItems; }
            set { this.SetValue(ref this._alarmItems, value ?? new ObservableCollection<AlarmItem>(), "AlarmItems"); }
        }

        /// <summary>Adds an alarm: its text (or label key) and its bit.</summary>
        public void AddAlarmItem(string text, string variable, bool isLabel)
        {
            this.AlarmItems.Add(new AlarmItem(this) { Text = text, Variable = variable, IsLabel = isLabel });
            this.OnZoneChanged();
        }

        /// <summary>Reads the alarms from the application's alarm bits.</summary>
        public void LoadAlarmList(IEnumerable<KP_AlarmBit> alarmBits)
        {
            this.AlarmItems.Clear();
            foreach (var bit in alarmBits)
            {
                this.AlarmItems.Add(new AlarmItem(this) { Text = bit.Text, Variable = bit.Address });
            }
        }

        /// <summary>Gives the alarms as the application's alarm bits.</summary>
        public IEnumerable<KP_AlarmBit> GetAlarmModel()
        {
            return this.AlarmItems.Select(a => new KP_AlarmBit { Address = a.Variable, Text = a.Text }).ToList();
        }

        /// <summary>Takes the events of a page of the project as the page's own.</summary>
        public void AddCustomEvent(KP_Page page)
        {
            this.EventsFromModel(page.Events);
        }

        /// <summary>Drops the page's own events.</summary>
        public void RemoveCustomEvent()
        {
            this.Events.Clear();
        }

        /// <summary>Tells that the alarms changed.</summary>
        internal void AlarmsChanged()
        {
            this.OnZoneChanged();
        }

        protected override void OnZoneChanged()
        {
            var handler = this.AlarmZoneChangedEvent;
            if (handler != null && !this.IsLoading)
            {
                handler(this.Zone);
            }
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template.AlarmVizuPage
{
    /// <summary>
    /// An alarm of the page.
    /// </summary>
    public class AlarmItem
    {
        private readonly ModuleDisplayWorkspace.AlarmVizuPage _page;

        public AlarmItem(ModuleDisplayWorkspace.AlarmVizuPage page)
        {
            this._page = page;
        }

        public string Text { get; set; }

        public string Variable { get; set; }

        public bool IsLabel { get; set; }

        /// <summary>Removes the alarm from its page.</summary>
        public void DeleteItem()
        {
            this._page.AlarmItems.Remove(this);
            this._page.AlarmsChanged();
        }
    }
}
