using System;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    /// <summary>
    /// Publishes and subscribes the events of the presenters through the event aggregator of the
    /// service locator, and keeps the presenter of the main window.
    /// </summary>
    public static class PresenterHelper
    {
        /// <summary>
        /// Gets or sets the presenter of the main window.
        /// </summary>
        public static object Presenter { get; set; }

        private static IEventAggregator EventAggregator
        {
            get { return ServiceLocator.Current.GetInstance<IEventAggregator>(); }
        }

        public static void Publish<TEvent, TArgs>(TArgs args) where TEvent : CompositePresentationEvent<TArgs>, new()
        {
            EventAggregator.GetEvent<TEvent>().Publish(args);
        }

        public static SubscriptionToken Suscribe<TEvent, TArgs>(Action<TArgs> action, ThreadOption threadOption) where TEvent : CompositePresentationEvent<TArgs>, new()
        {
            return EventAggregator.GetEvent<TEvent>().Subscribe(action, threadOption, true);
        }

        public static void Unsuscribe<TEvent, TArgs>(Action<TArgs> action) where TEvent : CompositePresentationEvent<TArgs>, new()
        {
            EventAggregator.GetEvent<TEvent>().Unsubscribe(action);
        }
    }
}
