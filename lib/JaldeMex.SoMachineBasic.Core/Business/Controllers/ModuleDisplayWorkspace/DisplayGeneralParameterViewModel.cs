/*
 * Holds the display application's general parameters and moves them between the editor and a
 * KP_Application. Date format, time format and home page are combo property objects kept in the
 * view model's own list, so the grid shows them and their edits reach Changed. The other values
 * are plain fields set through SetValue. LoadFromModel reads from whatever application it is
 * given, while SaveToModel writes only to the one attached by SetModel. The operating
 * application's home page is static and shared, and its changes are raised on the instance built
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// The general parameters of the display application: date and time formats, home page, password,
    /// F1/F2 captions, multilingual support and the application's general events; kept in the application.
    /// </summary>
    public class DisplayGeneralParameterViewModel : DisplayGraphicsBaseWithEventsViewModel
    {
        /// <summary>
        /// Shared by every instance; change it only through OperatingApplicationHomePage so the
        /// change is raised.
        /// </summary>
        private static string _operatingApplicationHomePage;
        /// <summary>
        /// The instance built last, which raises the home page's changes.
        /// </summary>
        private static DisplayGeneralParameterViewModel _current;
        private readonly ComboBoxProperty _dateFormat = new ComboBoxProperty("DateFormat");
        private readonly ComboBoxProperty _timeFormat = new ComboBoxProperty("TimeFormat");
        private readonly ComboBoxProperty _homePage = new ComboBoxProperty("OperatingAppHomePage");
        private KP_Application _model;
        private int _password;
        private bool _isSetupAppProtected;
        private bool _multilingualSupportEnabled;
        private byte _homePageIndex;
        private string _f1Key;
        private string _f2Key;

        public DisplayGeneralParameterViewModel()
        {
            // Each enum value becomes an item whose shown text is the value's name and whose
            // stored value is the enum itself.
            foreach (DateFormat format in System.Enum.GetValues(typeof(DateFormat)))
            {
                this._dateFormat.AvailableItems.Add(new Tuple<object, object>(format.ToString(), format));
            }

            foreach (TimeFormat format in System.Enum.GetValues(typeof(TimeFormat)))
            {
                this._timeFormat.AvailableItems.Add(new Tuple<object, object>(format.ToString(), format));
            }

            // These defaults match the fallbacks LoadFromModel uses for unreadable formats.
            this._dateFormat.Value = Enum.DateFormat.ddmmyy;
            this._timeFormat.Value = Enum.TimeFormat.HhMm24H;
            // Adding the properties to the list makes the base class follow their PropertyChanged,
            // so their edits raise Changed.
            this.Add(this._dateFormat);
            this.Add(this._timeFormat);
            this.Add(this._homePage);
            // Each new instance takes over this role, so an older instance no longer raises home
            // page changes.
            _current = this;
        }

        /// <summary>
        /// Gets or sets the name of the page the operating application starts on; each setting is told as a
        /// change of "OperatingAppHomePage" by the parameters last made (the editor's), whether the pages
        /// offered hold the page or not, so that the setup application's home page takes it at once.
        /// </summary>
        public static string OperatingApplicationHomePage
        {
            get { return _operatingApplicationHomePage; }
            set
            {
                _operatingApplicationHomePage = value;
                if (_current != null)
                {
                    _current.OnPropertyChanged("OperatingAppHomePage");
                }
            }
        }

        public DateFormat DateFormat
        {
            get { return (DateFormat)this._dateFormat.Value; }
            // Unlike the SetValue setters, this raises a change even when the value is the same,
            // so every load raises DateFormat and TimeFormat.
            set { this._dateFormat.Value = value; this.OnPropertyChanged("DateFormat"); }
        }

        public TimeFormat TimeFormat
        {
            get { return (TimeFormat)this._timeFormat.Value; }
            set { this._timeFormat.Value = value; this.OnPropertyChanged("TimeFormat"); }
        }

        public int Password
        {
            get { return this._password; }
            // SetValue raises a change only when Equals finds the old and new values different.
            set { this.SetValue(ref this._password, value, "Password"); }
        }

        public bool IsSetupAppProtected
        {
            get { return this._isSetupAppProtected; }
            set { this.SetValue(ref this._isSetupAppProtected, value, "IsSetupAppProtected"); }
        }

        public bool MultilingualSupportEnabled
        {
            get { return this._multilingualSupportEnabled; }
            set { this.SetValue(ref this._multilingualSupportEnabled, value, "MultilingualSupportEnabled"); }
        }

        public byte HomePageIndex
        {
            get { return this._homePageIndex; }
            set { this.SetValue(ref this._homePageIndex, value, "HomePageIndex"); }
        }

        public string F1Key
        {
            get { return this._f1Key; }
            set { this.SetValue(ref this._f1Key, value, "F1Key"); }
        }

        public string F2Key
        {
            get { return this._f2Key; }
            set { this.SetValue(ref this._f2Key, value, "F2Key"); }
        }

        /// <summary>
        /// Offers the pages as home pages.
        /// </summary>
        public void SetPagesList(IEnumerable<DisplayPage> pages)
        {
            this._homePage.AvailableItems.Clear();
            foreach (var page in pages)
            {
                // Item1 is the page's localized name for display; Item2 is the page name compared
                // with the home page.
                this._homePage.AvailableItems.Add(new Tuple<object, object>(page.LocalizedPageName, page.PageName));
            }

            // A home page missing from the offered pages leaves the combo empty without clearing
            // the static value. For example, with pages Main and Alarms and home page Setup, the
            // combo shows nothing and Setup is still the value saved.
            this._homePage.Value = this._homePage.AvailableItems.Any(i => Equals(i.Item2, OperatingApplicationHomePage)) ? OperatingApplicationHomePage : null;
        }

        /// <summary>Attaches the parameters to the application they are saved to.</summary>
        public void SetModel(KP_Application model)
        {
            this._model = model;
        }

        /// <summary>
        /// Reads the parameters and the general events from an application.
        /// </summary>
        public void LoadFromModel(KP_Application model)
        {
            DateFormat dateFormat;
            TimeFormat timeFormat;
            // Enum.TryParse fails on a null or unknown name, so such a value falls back to ddmmyy.
            this.DateFormat = System.Enum.TryParse(model.DateFormat, out dateFormat) ? dateFormat : Enum.DateFormat.ddmmyy;
            this.TimeFormat = System.Enum.TryParse(model.TimeFormat, out timeFormat) ? timeFormat : Enum.TimeFormat.HhMm24H;
            this.Password = model.Password;
            this.IsSetupAppProtected = model.IsSetupAppProtected;
            this.MultilingualSupportEnabled = model.MultilingualSupportEnabled;
            this.HomePageIndex = model.HomePageIndex;
            this.F1Key = model.F1Key;
            this.F2Key = model.F2Key;
            // This raises its change on _current, which may be a different instance from this one.
            OperatingApplicationHomePage = model.OperatingApplicationHomePage;
            // The events are cleared and rebuilt, and each change to the collection raises Events.
            this.EventsFromModel(model.Actions);
        }

        /// <summary>
        /// Writes the parameters and the general events to the application.
        /// </summary>
        public void SaveToModel()
        {
            // Until SetModel is called, saving writes nothing.
            if (this._model == null)
            {
                return;
            }

            this._model.DateFormat = this.DateFormat.ToString();
            this._model.TimeFormat = this.TimeFormat.ToString();
            this._model.Password = this.Password;
            this._model.IsSetupAppProtected = this.IsSetupAppProtected;
            this._model.MultilingualSupportEnabled = this.MultilingualSupportEnabled;
            this._model.HomePageIndex = this.HomePageIndex;
            this._model.F1Key = this.F1Key;
            this._model.F2Key = this.F2Key;
            // The shared static value is written, not a per-instance one.
            this._model.OperatingApplicationHomePage = OperatingApplicationHomePage;
            // The actions are replaced as a whole, rebuilt from Events in their order.
            this._model.Actions.Clear();
            foreach (var action in this.EventsToModel())
            {
                this._model.Actions.Add(action);
            }

            this._model.ForceDirtyIfNeeded();
        }

        /// <summary>
        /// Tells every parameter again (after a change of the memory the events' variables use).
        /// </summary>
        public void Refresh()
        {
            foreach (var property in this)
            {
                // Each property object is checked again so its messages match the current memory.
                property.Revalidate();
            }

            // An empty name passes the base's Count/Item[] filter, so Changed is raised with it,
            // which in property-change convention means all properties changed.
            this.OnPropertyChanged(string.Empty);
        }
    }
}
