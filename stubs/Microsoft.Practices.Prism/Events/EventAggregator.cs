// Stand-in for Prism 4's event aggregator (Microsoft.Practices.Prism.Events), which no registry serves:
// each event keeps its subscribers and delivers every published payload to them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread, UIThread, BackgroundThread
    }

    public class SubscriptionToken
    {
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private sealed class Subscription
        {
            public SubscriptionToken Token;
            public Action<TPayload> Action;
            public Predicate<TPayload> Filter;
        }

        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
            => Subscribe(action, ThreadOption.PublisherThread, false, null);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
            => Subscribe(action, threadOption, false, null);

        /// <summary>
        /// In this stub threadOption and keepSubscriberReferenceAlive are ignored: each action runs
        /// synchronously on the publishing thread and is held by a strong reference. Prism instead
        /// sends UIThread and BackgroundThread subscriptions to the UI thread or a pool thread, and
        /// when keepSubscriberReferenceAlive is false it holds the action weakly.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription { Token = new SubscriptionToken(), Action = action, Filter = filter };
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        public void Publish(TPayload payload)
        {
            Subscription[] subscriptions;
            lock (_subscriptions)
                subscriptions = _subscriptions.ToArray();
            foreach (var subscription in subscriptions.Where(s => s.Filter == null || s.Filter(payload)))
                subscription.Action(payload);
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Token == token);
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Action == action);
        }

        public bool Contains(SubscriptionToken token)
        {
            lock (_subscriptions)
                return _subscriptions.Any(s => s.Token == token);
        }

        public bool Contains(Action<TPayload> action)
        {
            lock (_subscriptions)
                return _subscriptions.Any(s => s.Action == action);
        }
    }
}
