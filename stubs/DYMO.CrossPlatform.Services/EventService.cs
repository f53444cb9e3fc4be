// Stand-in for the maker's DYMO.CrossPlatform.Services event service: subscribing to and unsubscribing
// from the Prism events with the thread choice and the untyped ticket the callers use.
using System;
using Microsoft.Practices.Prism.Events;

namespace DYMO.CrossPlatform.Services.ServiceImplementations.EventService
{
    /// <summary>
    /// The thread a subscriber is called on, as Prism's ThreadOption.
    /// </summary>
    public enum EDYMOEventType
    {
        PublisherThread = ThreadOption.PublisherThread,
        UIThread = ThreadOption.UIThread,
        BackgroundThread = ThreadOption.BackgroundThread
    }

    public static class EventExtensions
    {
        public static object Subscribe<TPayload>(this CompositePresentationEvent<TPayload> compositeEvent, Action<TPayload> action, EDYMOEventType eventType)
        {
            return compositeEvent.Subscribe(action, (ThreadOption)eventType);
        }

        /// <summary>
        /// Ends the subscription that a Subscribe call returned as its ticket.
        /// </summary>
        public static void Unsubscribe<TPayload>(this CompositePresentationEvent<TPayload> compositeEvent, object ticket)
        {
            if (ticket is SubscriptionToken token)
            {
                compositeEvent.Unsubscribe(token);
            }
        }
    }
}
