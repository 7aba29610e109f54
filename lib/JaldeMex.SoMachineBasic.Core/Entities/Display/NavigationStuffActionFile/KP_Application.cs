using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// The display application as the project keeps it: its pages, its actions, its alarm bits, the zones of
    /// the setup pages that show the monitored and alarm variables, and the screen definition file.
    /// </summary>
    [DataContract]
    public class KP_Application : EntityBase
    {
        private bool _isDirty;

        /// <summary>
        /// Initializes a new instance of the <see cref="KP_Application"/> class, empty.
        /// </summary>
        public KP_Application()
        {
            this.Initialize();
        }

        /// <summary>Gets or sets the pages.</summary>
        [DataMember]
        public ObservableCollection<KP_Page> Pages { get; set; }

        /// <summary>Gets or sets the actions of the application's general events.</summary>
        [DataMember]
        public ObservableCollection<KP_Action> Actions { get; set; }

        /// <summary>Gets or sets the alarm bits shown by the alarm pages.</summary>
        [DataMember]
        public ObservableCollection<KP_AlarmBit> AlarmBits { get; set; }

        /// <summary>Gets or sets the zone of the monitor setup page.</summary>
        [DataMember]
        public KP_Zone MonitoringZone { get; set; }

        /// <summary>Gets or sets the zone of the alarm page.</summary>
        [DataMember]
        public KP_Zone AlarmZone { get; set; }

        /// <summary>Gets or sets the zone of the alarm history page.</summary>
        [DataMember]
        public KP_Zone AlarmHistoryZone { get; set; }

        /// <summary>Gets or sets the index of the operating application's home page.</summary>
        [DataMember]
        public byte HomePageIndex { get; set; }

        /// <summary>Gets or sets the name of the page the operating application starts on.</summary>
        [DataMember]
        public string OperatingApplicationHomePage { get; set; }

        /// <summary>Gets or sets the date format of the display (a name of the editor's date formats).</summary>
        [DataMember]
        public string DateFormat { get; set; }

        /// <summary>Gets or sets the time format of the display (a name of the editor's time formats).</summary>
        [DataMember]
        public string TimeFormat { get; set; }

        /// <summary>Gets or sets the password of the protected pages (1 to 9999; 0: none set).</summary>
        [DataMember]
        public int Password { get; set; }

        /// <summary>Gets or sets a value indicating whether the password protects the setup application.</summary>
        [DataMember]
        public bool IsSetupAppProtected { get; set; }

        /// <summary>Gets or sets a value indicating whether the display shows the user labels in several languages.</summary>
        [DataMember]
        public bool MultilingualSupportEnabled { get; set; }

        /// <summary>Gets or sets the captions of the F1 and F2 keys.</summary>
        [DataMember]
        public string F1Key { get; set; }

        [DataMember]
        public string F2Key { get; set; }

        /// <summary>Gets or sets the screen definition file: the screens written for the display.</summary>
        [DataMember]
        public ScreenFile ScreenDefinitionFile { get; set; }

        /// <summary>
        /// Gets a value telling whether the application changed since it was last saved.
        /// </summary>
        public bool IsDirty
        {
            get { return this._isDirty; }
            set { this.SetValue(ref this._isDirty, value, "IsDirty"); }
        }

        /// <summary>
        /// Marks the application changed, so that the project is saved with it.
        /// </summary>
        public void ForceDirtyIfNeeded()
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Empties the screen definition file, so that it is written again from the pages.
        /// </summary>
        public void ClearAllSerializer()
        {
            this.ScreenDefinitionFile = new ScreenFile();
        }

        /// <summary>
        /// Takes the content of another application (its lists are copied, not shared).
        /// </summary>
        public void Load(KP_Application source)
        {
            if (source == null)
            {
                this.Initialize();
                return;
            }

            this.Pages = new ObservableCollection<KP_Page>(source.Pages ?? Enumerable.Empty<KP_Page>());
            this.Actions = new ObservableCollection<KP_Action>(source.Actions ?? Enumerable.Empty<KP_Action>());
            this.AlarmBits = new ObservableCollection<KP_AlarmBit>(source.AlarmBits ?? Enumerable.Empty<KP_AlarmBit>());
            this.MonitoringZone = source.MonitoringZone;
            this.AlarmZone = source.AlarmZone;
            this.AlarmHistoryZone = source.AlarmHistoryZone;
            this.HomePageIndex = source.HomePageIndex;
            this.OperatingApplicationHomePage = source.OperatingApplicationHomePage;
            this.DateFormat = source.DateFormat;
            this.TimeFormat = source.TimeFormat;
            this.Password = source.Password;
            this.IsSetupAppProtected = source.IsSetupAppProtected;
            this.MultilingualSupportEnabled = source.MultilingualSupportEnabled;
            this.F1Key = source.F1Key;
            this.F2Key = source.F2Key;
            this.ScreenDefinitionFile = source.ScreenDefinitionFile ?? new ScreenFile();
        }

        /// <summary>
        /// Gets the page of the given identifier, or null.
        /// </summary>
        public KP_Page FindPage(System.Guid pageGuid)
        {
            return this.Pages.FirstOrDefault(p => p.PageGuid == pageGuid);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            this.Pages = this.Pages ?? new ObservableCollection<KP_Page>();
            this.Actions = this.Actions ?? new ObservableCollection<KP_Action>();
            this.AlarmBits = this.AlarmBits ?? new ObservableCollection<KP_AlarmBit>();
            this.ScreenDefinitionFile = this.ScreenDefinitionFile ?? new ScreenFile();
        }

        private void Initialize()
        {
            this.Pages = new ObservableCollection<KP_Page>();
            this.Actions = new ObservableCollection<KP_Action>();
            this.AlarmBits = new ObservableCollection<KP_AlarmBit>();
            this.ScreenDefinitionFile = new ScreenFile();
        }
    }
}
