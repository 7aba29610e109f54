using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// A page of the display application: its items, its events, its title and help text, and the model
    /// (<see cref="KP_Application"/>) it is saved to.
    /// </summary>
    public class DisplayPage : DisplayGraphicsBaseWithEventsViewModel, IDisplayValidator
    {
        private readonly System.Collections.Generic.List<DisplayMessage> _messages = new System.Collections.Generic.List<DisplayMessage>();
        private string _pageName;
        private int _id;
        private ApplicationOwnerType _applicationOwner = ApplicationOwnerType.OperatingDisplayPage;
        private int _password;
        private bool _isPasswordProtected;
        private bool _isReadOnly;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayPage"/> class, a page with no item.
        /// </summary>
        public DisplayPage()
        {
            this.PageGuid = Guid.NewGuid();
            this.TemplateId = TemplateType.EmptyPage;
            this.Elements = new ObservableCollection<DisplayGraphicsBaseViewModel>();
            this.Elements.CollectionChanged += this.ElementsChanged;
            this.TitleProperty = new ButtonTextProperty("Title", int.MaxValue) { Page = this };
            this.HelpTextProperty = new ButtonTextProperty("HelpText", int.MaxValue) { Page = this };
            this.Add(this.TitleProperty);
            this.Add(this.HelpTextProperty);
            this.TitleProperty.PropertyChanged += (s, e) => this.ShowTitle();
        }

        /// <summary>Gets or sets the name of the page, the name that navigation actions point to.</summary>
        public string PageName
        {
            get { return this._pageName; }
            set { this.SetValue(ref this._pageName, value, "PageName"); }
        }

        /// <summary>Gets the name shown to the user for the page.</summary>
        public virtual string LocalizedPageName
        {
            get { return this.PageName; }
        }

        /// <summary>Gets the identifier of the page, kept through renames.</summary>
        public Guid PageGuid { get; protected set; }

        /// <summary>Gets or sets the number of the page in its application.</summary>
        public int Id
        {
            get { return this._id; }
            set { this.SetValue(ref this._id, value, "Id"); }
        }

        /// <summary>Gets the template the page is made from.</summary>
        public TemplateType TemplateId { get; protected set; }

        /// <summary>Gets a value indicating whether the page is a template page (edited through its template).</summary>
        public virtual bool IsTemplate
        {
            get { return false; }
        }

        /// <summary>Gets or sets the application the page belongs to.</summary>
        public ApplicationOwnerType ApplicationOwner
        {
            get { return this._applicationOwner; }
            set { this.SetValue(ref this._applicationOwner, value, "ApplicationOwner"); }
        }

        public int Password
        {
            get { return this._password; }
            set { this.SetValue(ref this._password, value, "Password"); }
        }

        public bool IsPasswordProtected
        {
            get { return this._isPasswordProtected; }
            set { this.SetValue(ref this._isPasswordProtected, value, "IsPasswordProtected"); }
        }

        /// <summary>Gets or sets a value indicating whether the page can't be edited.</summary>
        public bool IsReadOnly
        {
            get { return this._isReadOnly; }
            set { this.SetValue(ref this._isReadOnly, value, "IsReadOnly"); }
        }

        /// <summary>Gets the title of the page.</summary>
        public ButtonTextProperty TitleProperty { get; private set; }

        /// <summary>Gets the help text of the page.</summary>
        public ButtonTextProperty HelpTextProperty { get; private set; }

        /// <summary>Gets or sets the help text.</summary>
        public string HelpText
        {
            get { return this.HelpTextProperty.Value; }
            set { this.HelpTextProperty.Value = value; }
        }

        /// <summary>Gets the items of the page.</summary>
        public ObservableCollection<DisplayGraphicsBaseViewModel> Elements { get; private set; }

        /// <summary>Gets the number of items.</summary>
        public int CountElements
        {
            get { return this.Elements.Count; }
        }

        /// <summary>Gets the application model the page is saved to.</summary>
        public KP_Application Model { get; private set; }

        /// <summary>Gets a value indicating whether the page is the operating application's home page.</summary>
        public bool IsDefinedAsHomePage
        {
            get
            {
                return this.Model != null && this.ApplicationOwner == ApplicationOwnerType.OperatingDisplayPage
                    && this.Id == this.Model.HomePageIndex;
            }
        }

        /// <summary>Gets the item at an index.</summary>
        public DisplayGraphicsBaseViewModel Element(int index)
        {
            return this.Elements[index];
        }

        public void AddElement(DisplayGraphicsBaseViewModel element)
        {
            this.Elements.Add(element);
        }

        public void RemoveElement(DisplayGraphicsBaseViewModel element)
        {
            if (this.Elements.Remove(element))
            {
                element.Dispose();
            }
        }

        /// <summary>
        /// Tells that the items changed.
        /// </summary>
        public void ElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.ShowTitle();
            this.OnPropertyChanged("Elements");
        }

        /// <summary>
        /// Shows the title of the page in its header.
        /// </summary>
        private void ShowTitle()
        {
            foreach (var header in this.Elements.OfType<HeaderViewModel>())
            {
                header.ShowTitle(this.TitleProperty.Value);
            }
        }

        /// <summary>
        /// Attaches the page to the application it is saved to.
        /// </summary>
        public void SetModel(KP_Application model)
        {
            this.Model = model;
        }

        /// <summary>
        /// Writes the page to its application: replaces its former model (and its former name's screen) or adds it.
        /// </summary>
        public void SaveToModel()
        {
            if (this.Model == null)
            {
                return;
            }

            var model = this.ToPageModel();
            var former = this.Model.FindPage(this.PageGuid);
            if (former != null)
            {
                this.Model.ScreenDefinitionFile.Screens.Remove(former.Name ?? string.Empty);
                this.Model.Pages[this.Model.Pages.IndexOf(former)] = model;
            }
            else
            {
                this.Model.Pages.Add(model);
            }

            this.Model.ScreenDefinitionFile.Screens[this.PageName ?? string.Empty] = this.Id;
            this.Model.ForceDirtyIfNeeded();
        }

        /// <summary>
        /// Writes the page to its application, as a handler of a change.
        /// </summary>
        public void SaveToModel(object sender, EventArgs e)
        {
            this.SaveToModel();
        }

        /// <summary>
        /// Removes the page from its application.
        /// </summary>
        public void RemoveFromModel()
        {
            if (this.Model == null)
            {
                return;
            }

            var former = this.Model.FindPage(this.PageGuid);
            if (former != null)
            {
                this.Model.Pages.Remove(former);
                this.Model.ScreenDefinitionFile.Screens.Remove(former.Name ?? string.Empty);
                this.Model.ForceDirtyIfNeeded();
            }
        }

        /// <summary>
        /// Writes the page to a model: zone 0 holds its items, zone 1 the captions of its footer buttons.
        /// </summary>
        public virtual KP_Page ToPageModel()
        {
            var model = new KP_Page
            {
                PageGuid = this.PageGuid,
                Name = this.PageName,
                Id = this.Id,
                TemplateId = this.TemplateId,
                ApplicationOwner = this.ApplicationOwner.ToString(),
                Title = this.TitleProperty.Value,
                HelpText = this.HelpText,
                Password = this.Password,
                IsPasswordProtected = this.IsPasswordProtected,
                IsReadOnly = this.IsReadOnly,
                Events = this.EventsToModel()
            };
            var items = new KP_Zone();
            items.Objects.AddRange(this.Elements.Where(e => !(e is FooterViewModel)).Select(e => e.ToModel()));
            model.Zones.Add(items);
            var footer = this.Elements.OfType<FooterViewModel>().FirstOrDefault();
            model.Zones.Add(footer != null ? footer.ToZone() : new KP_Zone());
            return model;
        }

        /// <summary>
        /// Reads the page from a model (the items a template makes itself are read by the template); a page
        /// with no footer gets one when the model has footer buttons.
        /// </summary>
        public virtual void FromPageModel(KP_Page model)
        {
            this.PageGuid = model.PageGuid;
            this.PageName = model.Name;
            this.Id = model.Id;
            ApplicationOwnerType owner;
            if (System.Enum.TryParse(model.ApplicationOwner, out owner))
            {
                this.ApplicationOwner = owner;
            }

            this.TitleProperty.Value = model.Title;
            this.HelpText = model.HelpText;
            this.Password = model.Password;
            this.IsPasswordProtected = model.IsPasswordProtected;
            this.IsReadOnly = model.IsReadOnly;
            this.EventsFromModel(model.Events);
            if (model.Zones.Count > 0)
            {
                this.Elements.Clear();
                foreach (var item in model.Zones[0].Objects)
                {
                    this.Elements.Add(DisplayViewModelFactory.Create(item));
                }
            }

            var footer = this.Elements.OfType<FooterViewModel>().FirstOrDefault();
            if (footer == null && model.Zones.Count > 1 && model.Zones[1].Objects.Count > 0)
            {
                // a page whose model has footer buttons (a converted template's) gets its footer, after its header
                footer = new FooterViewModel();
                this.Elements.Insert(Math.Min(1, this.Elements.Count), footer);
            }

            if (footer != null && model.Zones.Count > 1)
            {
                footer.FromZone(model.Zones[1]);
            }
        }

        /// <summary>
        /// Makes the export of the page: its model and the application's actions, at the project's level.
        /// </summary>
        public ExportPage ExportPage()
        {
            var screen = new KP_Application();
            if (this.Model != null)
            {
                screen.Load(this.Model);
                screen.Pages.Clear();
            }

            var level = Entities.SoMachineBasicContext.Instance.CurrentProject != null
                ? Entities.SoMachineBasicContext.Instance.CurrentProject.ManagementLevel
                : Common.CommonCore.ManagementLevel.ManagementLevel.L1;
            return new ExportPage { Page = this.ToPageModel(), Screen = screen, FunctionalLevel = level };
        }

        /// <summary>
        /// Makes an imported page a new page of the project: a new identifier.
        /// </summary>
        public void SetImported()
        {
            this.PageGuid = Guid.NewGuid();
        }

        /// <summary>Gets the page itself, the page of its messages.</summary>
        public DisplayPage Page
        {
            get { return this; }
        }

        /// <summary>Gets no parent: a page reports to the validator manager only.</summary>
        public IDisplayValidator Parent
        {
            get { return null; }
        }

        /// <summary>Gets the messages of the page itself.</summary>
        public System.Collections.Generic.List<DisplayMessage> Messages
        {
            get { return this._messages; }
        }

        public void AddInformation(string message)
        {
            this._messages.Add(new DisplayMessage(this, this, message, DeviceMessageLevel.Information) { OwnerType = ApplicationOwnerType.DisplayPage });
        }

        public void AddWarning(string message, bool usePage = true)
        {
            this._messages.Add(new DisplayMessage(usePage ? this : null, this, message, DeviceMessageLevel.Warning) { OwnerType = ApplicationOwnerType.DisplayPage });
        }

        public void AddError(string message)
        {
            this._messages.Add(new DisplayMessage(this, this, message, DeviceMessageLevel.Error) { OwnerType = ApplicationOwnerType.DisplayPage });
        }

        /// <summary>
        /// Tells every property of the page changed, so that the views read it again.
        /// </summary>
        public new void PropertyChanged()
        {
            this.OnPropertyChanged(string.Empty);
        }

        public override void Dispose()
        {
            foreach (var element in this.Elements)
            {
                element.Dispose();
            }

            base.Dispose();
        }
    }
}
