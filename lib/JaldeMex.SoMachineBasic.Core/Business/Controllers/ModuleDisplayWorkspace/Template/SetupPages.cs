using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A fixed page of the setup application. Its name is "D#" and the page's short name (navigation keeps
    /// destinations of this form when a page is imported); the user does not edit it. The presenter makes
    /// the setup pages itself, so they are not read back from the project, but for the home page; made again at
    /// each load, a setup page keeps its identifier (drawn from its name), so that the project written is the same.
    /// </summary>
    public class SetupPage : EmptyTemplate
    {
        /// <summary>The prefix of the setup pages' names.</summary>
        public const string SetupPrefix = "D#";

        /// <summary>The name of the setup application's entry page.</summary>
        public const string SetupAppPageName = SetupPrefix + "SetupApp";

        protected SetupPage(TemplateType templateId = TemplateType.EmptyPage)
            : base(templateId)
        {
            string shortName = this.GetType().Name;
            this.PageName = SetupPrefix + (shortName.EndsWith("Page", StringComparison.Ordinal) ? shortName.Substring(0, shortName.Length - 4) : shortName);
            this.PageGuid = new Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(this.PageName)));
            this.ApplicationOwner = ApplicationOwnerType.SETUP_APP;
            this.IsReadOnly = true;
        }

        /// <summary>
        /// Gets the setup page of a name: a new page of its class, null when no setup page has the name.
        /// </summary>
        public static SetupPage Create(string pageName)
        {
            var type = typeof(SetupPage).Assembly.GetTypes().FirstOrDefault(t => typeof(SetupPage).IsAssignableFrom(t) && !t.IsAbstract
                && (SetupPrefix + t.Name == pageName || SetupPrefix + t.Name == pageName + "Page"));
            return type != null ? (SetupPage)Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>
    /// The home page: the page the operating application starts on (a page name, or the setup application).
    /// </summary>
    public class HomePage : SetupPage
    {
        /// <summary>
        /// The name the operating application starts on when it starts on the setup application's home page
        /// (below the level where the setup application page itself can be the home page).
        /// </summary>
        public new const string SetupAppPageName = SetupPrefix + "Home";

        private string _operatingApplicationHomePage;

        public HomePage()
            : base(TemplateType.HomePage)
        {
        }

        public string OperatingApplicationHomePage
        {
            get { return this._operatingApplicationHomePage; }
            set { this.SetValue(ref this._operatingApplicationHomePage, value, "OperatingApplicationHomePage"); }
        }

        /// <summary>Gets or sets the index of the home page among the pages offered.</summary>
        public int SelectedIndex { get; set; }

        public override KP_Page ToPageModel()
        {
            var model = base.ToPageModel();
            var home = new KP_Object { Kind = "OperatingApplicationHomePage" };
            home.Attributes.Add(new KP_Attribute { Name = "Page", DataObject = new Text { TextValue = this.OperatingApplicationHomePage } });
            model.Zones[0].Objects.Add(home);
            return model;
        }

        public override void FromPageModel(KP_Page model)
        {
            var home = model.Zones.Count > 0 ? model.Zones[0].Objects.FirstOrDefault(o => o.Kind == "OperatingApplicationHomePage") : null;
            if (home != null)
            {
                model.Zones[0].Objects.Remove(home);
                this.OperatingApplicationHomePage = ((Text)home.Attributes[0].DataObject).TextValue;
            }

            base.FromPageModel(model);
        }
    }

    /// <summary>
    /// The date and time setting page: its fields follow the display's date and time formats.
    /// </summary>
    public class DateTimePage : SetupPage
    {
        public DateTimePage()
        {
            DataObject.DateSystemViewModel.Register(this);
        }

        /// <summary>Gets the fields of the date, in the order of the date format (dd, mm, yy).</summary>
        public string[] DateFields { get; private set; }

        /// <summary>Gets the fields of the time (hh, mm, and AM/PM in the 12 hour format).</summary>
        public string[] TimeFields { get; private set; }

        /// <summary>
        /// Lays the fields out for a date format and a time format; a null format leaves its fields as they are.
        /// </summary>
        public void Organization(DateFormat? dateFormat, TimeFormat? timeFormat)
        {
            if (dateFormat.HasValue)
            {
                string name = dateFormat.Value.ToString();
                this.DateFields = new[] { name.Substring(0, 2), name.Substring(2, 2), name.Substring(4, 2) };
                this.OnPropertyChanged("DateFields");
            }

            if (timeFormat.HasValue)
            {
                this.TimeFields = timeFormat.Value == TimeFormat.HhMm12H ? new[] { "hh", "mm", "AM/PM" } : new[] { "hh", "mm" };
                this.OnPropertyChanged("TimeFields");
            }
        }
    }

    /// <summary>
    /// Handles the change of the zone of a setup page whose items the application keeps.
    /// </summary>
    public delegate void ZoneChangedEventHandler(KP_Zone zone);

    /// <summary>
    /// A setup page whose items are kept in a zone of the application (monitor, alarms): each change of
    /// its items gives the zone again.
    /// </summary>
    public abstract class ZoneSetupPage : SetupPage
    {
        protected ZoneSetupPage(TemplateType templateId = TemplateType.EmptyPage)
            : base(templateId)
        {
            this.Elements.CollectionChanged += (s, e) => this.OnZoneChanged();
        }

        /// <summary>Gets the items as the application's zone.</summary>
        public KP_Zone Zone
        {
            get
            {
                var zone = new KP_Zone();
                zone.Objects.AddRange(this.Elements.Where(e => !(e is HeaderViewModel || e is FooterViewModel)).Select(e => e.ToModel()));
                return zone;
            }
        }

        protected abstract void OnZoneChanged();
    }

    /// <summary>The setup page of the monitored variables.</summary>
    public class MonitorSetupPage : ZoneSetupPage
    {
        public event ZoneChangedEventHandler MonitorZoneChangedEvent;

        protected override void OnZoneChanged()
        {
            var handler = this.MonitorZoneChangedEvent;
            if (handler != null)
            {
                handler(this.Zone);
            }
        }
    }

    /// <summary>The alarm history page.</summary>
    public class AlarmHistoryPage : ZoneSetupPage
    {
        public AlarmHistoryPage()
        {
        }

        public event ZoneChangedEventHandler AlarmZoneChangedEvent;

        protected override void OnZoneChanged()
        {
            var handler = this.AlarmZoneChangedEvent;
            if (handler != null)
            {
                handler(this.Zone);
            }
        }
    }

    // The other fixed pages of the setup application: each is known by its name only.
    public class InformationPage : SetupPage { }
    public class PwdPage : SetupPage { }
    public class EditWordDecPage : SetupPage { }
    public class EditWordHexPage : SetupPage { }
    public class EditDWordDecPage : SetupPage { }
    public class EditDWordHexPage : SetupPage { }
    public class EditMemBitPage : SetupPage { }
    public class EditIOBitPage : SetupPage { }
    public class EditIPPage : SetupPage { }
    public class ConfirmationPage : SetupPage { }
    public class SetupAppPage : SetupPage { }
    public class CtrlInfosPage : SetupPage { }
    public class CtrlSetupPage : SetupPage { }
    public class SerialConfPage : SetupPage { }
    public class EthConfPage : SetupPage { }
    public class DisplaySetupPage : SetupPage { }
    public class ContrastPage : SetupPage { }
    public class StandByPage : SetupPage { }
    public class CtrlStatePage : SetupPage { }
    public class CtrlStatusPage : SetupPage { }
    public class AlarmMenuPage : SetupPage { }
    public class SelectObjectTypePage : SetupPage { }
    public class SelectMemoryAddressPage : SetupPage { }
    public class SelectIOAddressPage : SetupPage { }
    public class TransfertInfo : SetupPage { }
    public class EditParamPage : SetupPage { }
    public class EditStrPage : SetupPage { }
    public class LanguagePage : SetupPage { }
    public class AlarmResetPage : SetupPage { }
}
