using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject
{
    /// <summary>
    /// A navigation action of the display: the pages it can go to.
    /// </summary>
    public class NavigationViewModel : ActionViewModel
    {
        private string _destination;

        /// <summary>
        /// Gets or sets the name of the page the navigation goes to.
        /// </summary>
        public string Destination
        {
            get { return this._destination; }
            set
            {
                if (this._destination != value)
                {
                    this._destination = value;
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Destination"));
                }
            }
        }

        /// <summary>Gets the kind of action: a navigation.</summary>
        public override Entities.Display.NavigationStuffActionFile.Enum.ActionType TypeAction
        {
            get { return Entities.Display.NavigationStuffActionFile.Enum.ActionType.Navigation; }
        }

        /// <summary>Writes the destination to the action's model.</summary>
        public override void ToModel(Entities.Display.NavigationStuffActionFile.KP_Action model)
        {
            model.Type = this.TypeAction;
            model.Destination = this.Destination;
        }

        private static readonly ObservableCollection<Tuple<object, object>> availableDestinations = new ObservableCollection<Tuple<object, object>>();

        /// <summary>
        /// Gets the pages a navigation can go to: the name shown (Item1) and the page name kept in the action (Item2).
        /// </summary>
        public static ObservableCollection<Tuple<object, object>> AvailableDestinations
        {
            get { return availableDestinations; }
        }

        /// <summary>
        /// Replaces the available destinations with the given pages.
        /// </summary>
        /// <param name="pages">The pages of the display.</param>
        public static void SetAvailableDestinations(IEnumerable<DisplayPage> pages)
        {
            Flush();
            foreach (DisplayPage page in pages)
            {
                availableDestinations.Add(new Tuple<object, object>(page.LocalizedPageName, page.PageName));
            }
        }

        /// <summary>
        /// Clears the available destinations.
        /// </summary>
        public static void Flush()
        {
            availableDestinations.Clear();
        }
    }
}
