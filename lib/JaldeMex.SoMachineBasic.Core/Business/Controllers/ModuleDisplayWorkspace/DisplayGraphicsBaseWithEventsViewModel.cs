using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// A view model with events (a page, the application's general parameters): each event runs an action.
    /// </summary>
    public class DisplayGraphicsBaseWithEventsViewModel : DisplayGraphicsBaseViewModel
    {
        public DisplayGraphicsBaseWithEventsViewModel()
        {
            this.Events = new ObservableCollection<EventSelectorProperty>();
            this.Events.CollectionChanged += this.EventsChanged;
        }

        /// <summary>Gets the events.</summary>
        public ObservableCollection<EventSelectorProperty> Events { get; private set; }

        /// <summary>
        /// Tells that the events changed (an event added or removed, or an action edited).
        /// </summary>
        public void EventsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("Events");
        }

        /// <summary>Writes the events to models.</summary>
        protected System.Collections.Generic.List<KP_Action> EventsToModel()
        {
            return this.Events.Select(e => e.ToModel()).ToList();
        }

        /// <summary>Reads the events from models.</summary>
        protected void EventsFromModel(System.Collections.Generic.IEnumerable<KP_Action> models)
        {
            this.Events.Clear();
            foreach (var model in models)
            {
                this.Events.Add(new EventSelectorProperty(model, false));
            }
        }
    }
}
