// Stand-in for Prism 4 (Microsoft.Practices.Prism.Events): the event aggregator and its events,
// with the members that the project calls. Handlers run on the publisher's thread, on a worker thread, or
// (ThreadOption.UIThread) posted to the WPF dispatcher as Prism 4 does: they run after the publisher's code,
// even when published from the UI thread (directly only where no WPF application runs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// Where a subscriber's handler runs.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    /// <summary>
    /// Identifies one subscription.
    /// </summary>
    public class SubscriptionToken
    {
    }

    /// <summary>
    /// Base of every event held by the aggregator.
    /// </summary>
    public abstract class EventBase
    {
    }

    /// <summary>
    /// An event with a payload of type TPayload.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Tuple<SubscriptionToken, Action<TPayload>, ThreadOption, Predicate<TPayload>>> _subscriptions =
            new List<Tuple<SubscriptionToken, Action<TPayload>, ThreadOption, Predicate<TPayload>>>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            var token = new SubscriptionToken();
            lock (_subscriptions)
            {
                _subscriptions.Add(Tuple.Create(token, action, threadOption, filter));
            }
            return token;
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Item2 == subscriber);
            }
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Item1 == token);
            }
        }

        public void Publish(TPayload payload)
        {
            List<Tuple<SubscriptionToken, Action<TPayload>, ThreadOption, Predicate<TPayload>>> subscriptions;
            lock (_subscriptions)
            {
                subscriptions = _subscriptions.ToList();
            }
            foreach (var subscription in subscriptions)
            {
                if (subscription.Item4 != null && !subscription.Item4(payload))
                {
                    continue;
                }
                var action = subscription.Item2;
                switch (subscription.Item3)
                {
                    case ThreadOption.UIThread:
                        var dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
                        if (dispatcher != null)
                        {
                            dispatcher.BeginInvoke(action, payload);
                        }
                        else
                        {
                            action(payload);
                        }
                        break;
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => action(payload));
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Hands out one instance of each event type.
    /// </summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Keeps one instance of each event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }
}
